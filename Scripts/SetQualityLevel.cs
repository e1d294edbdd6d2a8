/*
 * Picks a quality level from the device, applies it, then frees unused assets and loads the main
 * menu. High is chosen when the OS string contains "OS 4.0" or the GPU name contains "GC1000";
 * otherwise Highest is chosen.
 */
using System;
using UnityEngine;

[Serializable]
public class SetQualityLevel : MonoBehaviour
{
	public void Start () 
	{
        Quality quality;
        string operatingSystemName = SystemInfo.operatingSystem;
        if (!String.IsNullOrEmpty(operatingSystemName) && operatingSystemName.Contains("OS 4.0"))
        {
            quality = Quality.High;
        }
        else
        {
            quality = Quality.Highest;
        }
        if (!String.IsNullOrEmpty(SystemInfo.graphicsDeviceName) 
        		&& SystemInfo.graphicsDeviceName.Contains("GC1000"))
        {
            quality = Quality.High;
        }

    int index = 0;
    string newLevel = null;
    if (quality == Quality.Lowest)
        newLevel = "Lowest";
    else if (quality == Quality.Low)
        newLevel = "Low";
    else if (quality == Quality.Medium)
        newLevel = "Medium";
    else if (quality == Quality.High)
        newLevel = "High";
    else
        newLevel = "Highest";

    // Walks the configured level names by index and skips the level already active. It applies the
    // first other level whose name matches, including expensive changes, so if the active level
    // already has that name, nothing changes.
    foreach (string qualityLevel in QualitySettings.names)
    {
        if (QualitySettings.GetQualityLevel() == index)
        {
            index++;
            
            continue;
        }
        if (qualityLevel.Equals(newLevel))
        {
            QualitySettings.SetQualityLevel(index, true);
            break;
        }
        index++;
    }
    
    Resources.UnloadUnusedAssets();
    Application.LoadLevel("MainMenu"); //After this we will proceed to the main menu!
	}
	
	public void Main () 
	{
	
	}	
}
