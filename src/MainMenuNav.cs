/*
 * Moves a selection between the Play and Exit buttons from the menu stick input. A 0.2-second
 * repeat delay makes one push move one step. menuInt is kept at 1 (Play) or 2 (Exit), and the
 * matching button is selected every frame. Play, Options and Exit load scene 1, load scene 2, or
 * quit the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuNav : MonoBehaviour
{
    private Inputs inputs;

    public int menuInt;
    public float inputLag;

    public Button playButton;
    public Button exitButton;

    void Awake()
    {
        inputs = GameObject.FindGameObjectWithTag("Player").GetComponent<Inputs>();
    }

    // Update is called once per frame
    void Update()
    {
        // The cursor is freed every frame, so the buttons can also be clicked with the mouse.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

        if (inputLag >= 0)
        {
            inputLag -= Time.deltaTime;
        }

        if (inputs.menuInput.y > 0.2 && inputLag <= 0)
        {
            inputLag = 0.2f;
            menuInt -= 1;
        }

        if (inputs.menuInput.y < -0.2 && inputLag <= 0)
        {
            inputLag = 0.2f;
            menuInt += 1;
        }


        if (menuInt <= 1)
        {
            menuInt = 1;
        }

        if(menuInt == 1)
        {
            playButton.Select();
        }

        if(menuInt == 2)
        {
            exitButton.Select();
        }

        if(menuInt >= 2)
        {
            menuInt = 2;
        }

    }


    public void Play()
    {
        SceneManager.LoadScene(1);
    }

    public void Options()
    {
        SceneManager.LoadScene(2);
    }

    public void Exit()
    {
        Application.Quit();
    } 
}
