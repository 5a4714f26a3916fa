/*
 * Drives a mouse-clickable menu button. Each frame the hover and press flags pick the colour for
 * every sprite in tracos. A click, meaning a press and a release while the pointer is still over
 * the button, sets the global controller's state to an exit state. Entering, leaving and pressing
 * play the button sound at a slightly random pitch.
 */
using UnityEngine;

public class menuButtonScr : MonoBehaviour
{
    public enum ButtonType
    {
        mainMenu,
        gameplay
    }
    public ButtonType myButtonType;

    public Color colorOff, colorOn, colorClicked;

    /// <summary>
    /// emCima is kept by OnMouseOver and OnMouseExit; clicando is true from mouse down until mouse
    /// up.
    /// </summary>
    bool emCima, clicando, waiting;
    public GameObject[] tracos;

    public AudioSource somBotao;

    public bool gameOverButton;

    void Update()
    {
        // The three conditions exclude each other, so exactly one colour applies each frame.
        if ((clicando) && (emCima))
        {
            for (int i = 0; i < tracos.Length; i++)
            {
                tracos[i].GetComponent<SpriteRenderer>().color = colorClicked;
            }
        }
        if (((!clicando) && (emCima)))
        {
            for (int i = 0; i < tracos.Length; i++)
            {
                tracos[i].GetComponent<SpriteRenderer>().color = colorOn;
            }
        }
        if (!emCima)
        {
            for (int i = 0; i < tracos.Length; i++)
            {
                tracos[i].GetComponent<SpriteRenderer>().color = colorOff;
            }
        }

    }
    private void OnMouseDown()
    {
        // The sound plays only on the first press, because clicando stays true until mouse up.
        if (!clicando)
        {
            somBotao.pitch = Random.Range(0.92f, 1.08f);
            somBotao.Play();
        }
        clicando = true;
    }
    private void OnMouseUp()
    {
        // The release counts as a click only if the pointer is still over the button.
        if ((clicando) && (emCima))
        {//Deu click amigo
            if (!waiting)
            {
                // Gameplay buttons choose menuExit or gameOverExit by gameOverButton, while main
                // menu buttons always choose gameOverExit.
                if (myButtonType == ButtonType.gameplay)
                {
                    if (!gameOverButton)
                    {
                        GlobalControllerScr.Instance.estado = GlobalControllerScr.Estados.menuExit;
                    }
                    if (gameOverButton)
                    {
                        GlobalControllerScr.Instance.estado = GlobalControllerScr.Estados.gameOverExit;
                    }
                }
                if (myButtonType == ButtonType.mainMenu)
                {
                    GlobalControllerScr.Instance.estado = GlobalControllerScr.Estados.gameOverExit;
                }
            }
        }
        // Releasing anywhere clears the press, so a later hover shows colorOn rather than
        // colorClicked.
        clicando = false;
    }
    private void OnMouseOver()
    {
        // OnMouseOver runs every frame while hovering, so the emCima check limits the sound to
        // entry.
        if (!emCima)
        {
            somBotao.pitch = Random.Range(0.92f, 1.08f);
            somBotao.Play();
        }
        emCima = true;
    }
    private void OnMouseExit()
    {
        if (emCima)
        {
            somBotao.pitch = Random.Range(0.92f, 1.08f);
            somBotao.Play();
        }
        emCima = false;
    }
}
