/*
 * The first instance is kept in the static field and carried across scene loads, while later
 * copies destroy themselves in Awake.
 */
using UnityEngine;

//Keeps every designated object across all scenes
public class DontDestroy : MonoBehaviour
{
    public static DontDestroy instance;

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }

        DontDestroyOnLoad(transform.gameObject);
    }

}
