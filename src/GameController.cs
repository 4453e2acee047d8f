using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Scene names must match entries in the build settings, or LoadScene fails at runtime.
    /// </summary>
    public void CarregarJogo() {
        SceneManager.LoadScene("SampleScene1");
        
    }
    public void CarregarCreditos() {
        SceneManager.LoadScene("Credito");
        
    }
    public void CarregarMenu() {
        SceneManager.LoadScene("SampleScene");
        
    }
    /// <summary>
    /// Has no effect in the editor; it only closes a built player.
    /// </summary>
    public void SairJogo() { 
    Application.Quit();
    }
}
