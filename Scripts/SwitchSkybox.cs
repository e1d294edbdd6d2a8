/*
 * Shows the active skybox's name in this object's GUIText every frame and, while settings.inputOK
 * holds, calls settings.SwitchSkybox() for each touch that ends on that text.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SwitchSkybox : MonoBehaviour
{
    public Settings settings;
    public virtual void Start()
	{
        
    }

    public virtual void Update()
    {
        guiText.text = RenderSettings.skybox.name;
        
            if (!settings.inputOK) return;

            {
                Vector2 pos = new Vector2();
                foreach (Touch touch in Input.touches)
                {
                    pos = touch.position;
                    if (touch.phase == TouchPhase.Ended && guiText.HitTest(pos)) settings.SwitchSkybox();
                }
            }
     }
}
