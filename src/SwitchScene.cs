using UnityEngine;
using UnityEngine.SceneManagement;

public class SwitchScene : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void Select(int numberOfScene)
    {
        // The index refers to the scene order in the build settings.
        SceneManager.LoadScene(numberOfScene);
    }
}
