using UnityEngine;

/// <summary>
/// Class to activate a game object only on weekends
/// </summary>
public class EnableOnWeekend : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        System.DateTime date = System.DateTime.Now;
        Debug.Log(date.DayOfWeek);
        Debug.Log(date.Hour);
        // Uses local device time. Saturday and Sunday stay active all day.
        switch (date.DayOfWeek)
        {
            case System.DayOfWeek.Saturday:
            case System.DayOfWeek.Sunday:
                break;
            case System.DayOfWeek.Friday:
                // On Friday the object stays active from 13:00 onward. For example, 12:59 has Hour
                // 12 and is disabled.
                if (date.Hour <= 12)
                {
                    gameObject.SetActive(false);
                }
                break;
            default:
                // Monday to Thursday are always disabled.
                gameObject.SetActive(false);
                break;
        }
    }
}
