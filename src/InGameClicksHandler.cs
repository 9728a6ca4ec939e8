/*
 * Button handlers for the in-game windows. Each one clears GameController.once, restores
 * Time.timeScale after LevelClear froze it, and loads a scene by build index. Retry and Proceed
 * reload the same scene; the level it builds comes from the static LevelModel.LevelNumber, which
 * LevelClear has already advanced after a win.
 */
using UnityEngine;

public class InGameClicksHandler : MonoBehaviour {

    void Start() {

    }
    void Update() {

    }
    public void MainMenu() {
        GameController.once = false;
        // Loads the scene one build index before the current one.
        Application.LoadLevel( Application.loadedLevel - 1 );
        Time.timeScale = 1;
    }
    public void Retry() {
        GameController.once = false;
        Time.timeScale = 1;
        Application.LoadLevel( Application.loadedLevel );

    }
    public void Proceed() {
        GameController.once = false;
        Application.LoadLevel( Application.loadedLevel );
        Time.timeScale = 1;
    }
}
