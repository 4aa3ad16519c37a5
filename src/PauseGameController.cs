/*
 * Pauses and resumes the game through static calls that share saved state. PauseGame stores the
 * current time scale and the settings of the lights named "Point light" and "Point light-halo",
 * then sets time to zero, mutes audio and darkens those lights. UnPauseGame puts back the values
 * it stored, so it expects a matching PauseGame before it.
 */
using UnityEngine;

public class PauseGameController : MonoBehaviour {

    public static void PauseGame()
    {
        Camera.main.GetComponent<ScreenDimController>().Dim(true);
        // UnPauseGame puts this value back, rather than assuming 1.
        savedTimeScale = Time.timeScale;
        Time.timeScale = 0;
        AudioListener.pause = true;

        GameObject sceneLight = GameObject.Find("Point light");
        if (sceneLight != null)
        {
            // The static field keeps the light so that UnPauseGame can restore it without looking
            // it up by name again.
            light = sceneLight.GetComponent<Light>();
            originalLightIntensity = light.intensity;
            originalLightColor = light.color;
            light.intensity = 3f;
            light.color = new Color(0.086f, 0.09f, 0.106f);
        }

        GameObject sceneLightHalo = GameObject.Find("Point light-halo");
        if (sceneLightHalo != null)
        {
            lightHalo = sceneLightHalo.GetComponent<Light>();
            originalHaloColor = lightHalo.color;
            lightHalo.color = new Color(0.086f, 0.09f, 0.106f);
        }
    }

    public static void UnPauseGame()
    {
        GameObject iceCubeGenerator = GameObject.Find("iceCubeGenerator");

        // Screen dimming is switched back on only when no object named "iceCubeGenerator" exists.
        if(iceCubeGenerator == null) {
            Camera.main.GetComponent<ScreenDimController>().Dim(false);
        }

        Time.timeScale = savedTimeScale;
        AudioListener.pause = false;

        if (light != null)
        {
            light.intensity = originalLightIntensity;
            light.color = originalLightColor;
        }

        if (lightHalo != null)
        {
            lightHalo.color = originalHaloColor;
        }
    }

    public static bool IsGamePaused()
    {
        // The game counts as paused whenever the time scale is zero, whatever set it there.
        return Time.timeScale == 0;
    }

    private static float savedTimeScale;
    private static float originalLightIntensity;
    private static Color originalLightColor;
    private static Light light;
    private static Light lightHalo;
    private static Color originalHaloColor;
}
