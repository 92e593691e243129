/*
 * Quits the application when Escape is pressed twice within about one second; a single press only
 * arms the quit.
 */
using UnityEngine;


public class AppCloseButton : MonoBehaviour
{
    private bool _clicked;

    private float _timer;
    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (_clicked)
            {
                Application.Quit();
            }
            else
            {
                _clicked = true;
                _timer = 0;
            }
        }
        if (!_clicked)
        {
            return;
        }
        _timer += Time.deltaTime;
        // The armed window closes once more than one second has passed, so a second press at 0.8 s
        // quits, while one at 1.2 s only arms it again.
        if (_timer <= 1)
        {
            return;
        }
        _clicked = false;
        _timer = 0;
    }
}
