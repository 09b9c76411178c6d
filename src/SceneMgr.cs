/*
 * Loads the scene whose name is "Scene_" followed by the SceneType name; Fight takes its own
 * branch but does the same load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneMgr : SingleClass<SceneMgr>
{
    public void ToScene(SceneType type)
    {
        // For example, SceneType.Fight becomes "Scene_Fight".
        string sceneName = "Scene_" + type.ToString();

        if (type == SceneType.Fight)
        {
            SceneManager.LoadScene(sceneName);
            return;
        }
        SceneManager.LoadScene(sceneName);
    }
}
