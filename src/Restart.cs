/*
 * Reloads the current scene when R is pressed while left Control is held.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        // GetKeyDown on R is true only in the frame of the press, so holding both keys reloads
        // once.
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
