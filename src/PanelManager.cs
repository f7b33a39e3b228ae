/*
 * Opens and closes a panel through the isOpen bool on its Animator. Awake sets the starting state
 * from isOpenOnStart.
 */
using UnityEngine;

public class PanelManager : MonoBehaviour
{
	private Animator _anim;
	public bool isOpenOnStart;
	// Start is called before the first frame update
	void Awake()
	{
		// OpenPanel and ClosePanel both use this cached Animator, so they need Awake to have run
		// first.
		_anim = GetComponent<Animator>();

		if(isOpenOnStart)
		{
			OpenPanel();
		}
		else
		{
			ClosePanel();
		}

	}

	public void OpenPanel()
	{
        Debug.Log("open panel: " + gameObject.name);
		_anim.SetBool("isOpen", true);
	}

	public void ClosePanel()
	{
		_anim.SetBool("isOpen", false);
	}
}
