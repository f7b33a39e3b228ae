using UnityEngine;

/// <summary>
/// Class to set an animator bool false when the state is entered
/// </summary>
public class SetValueFalse : StateMachineBehaviour
{
    public string valueToSetFalse;

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Resets the named bool on entry, so it acts as a one-shot trigger. A name not on the
        // Animator produces a warning only.
        animator.SetBool(valueToSetFalse, false);
    }
}
