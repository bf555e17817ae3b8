/*
 * Shows a loading screen whose prompt stays hidden for a set number of seconds. It then waits for
 * Space or the "ButtonDown" button, fades to white and loads a scene by build index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingscreenManager : MonoBehaviour {


    [Tooltip("The number in the build settings of the level that should be loaded..")]
    [SerializeField]
    private int levelToLoad;

    [SerializeField]
    [Space(10)]
    [Range(1, 30)]
    private int timeUntilSpaceIsVisible = 5;

    [SerializeField]
    public Text pressSpace;

    bool SpaceEnabled = false;

    public void Start()
    {
        // With the default of 5, the prompt appears after five seconds; the Range attribute keeps
        // the value between 1 and 30 in the Inspector.
        StartCoroutine(EnableSpaceAfterSeconds(timeUntilSpaceIsVisible));
    }

    void Update()
    {
        if (SpaceEnabled)
        {
            pressSpace.enabled = true;
            // The first press turns Update off, so the fade and the load start once; the
            // coroutine runs on.
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("ButtonDown"))
            {
                enabled = false;
                StartCoroutine("LoadLevelAfterFadeIn");
            }
        }
        else
            pressSpace.enabled = false;
    }
    
    IEnumerator EnableSpaceAfterSeconds(int time)
    {
        SpaceEnabled = false;
        yield return new WaitForSeconds(time);
        SpaceEnabled = true;
    }

    IEnumerator LoadLevelAfterFadeIn ()
    {
        // Needs an object tagged "WhiteFade" with an Animator in the scene.
        Animator whiteFade = GameObject.FindGameObjectWithTag("WhiteFade").GetComponent<Animator>();
        whiteFade.SetTrigger("startWhiteFadeOut");

        // One second gives the fade animation time to play before the scene is replaced.
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(levelToLoad);
    }
}
