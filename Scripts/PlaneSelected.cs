/*
 * Touch-driven menu tile for a single plane or for a pack. Start adds a lock icon in the corner of
 * a locked plane's tile. Update keeps input acceptance, for this tile and the back button, in step
 * with whether the alert box is showing. When a tap ends on the tile, it shows a one-time rate
 * prompt, loads mission selection, or opens the unlock alert; pack tiles always open the alert. A
 * tile is tinted while it is touched and stays tinted once tapped, until OnDisable or OnAlertClose
 * clears selected.
 */
using UnityEngine;
using System;

[Serializable]
public class PlaneSelected : MonoBehaviour{
    public int planeIndex;
    private bool selected;
    public bool acceptInput;
    public Color origColor;
    public Locks locks;
    public GUITexture lockGameObject;
    public UnlockAlertScript alertBox;
    public MenuPlaneSelect menuPlaneSelect;
    public BackButton backButton;
    public bool pack;
    public int packIndex;
    [NonSerialized]
    public static Color selectedColor = new Color(0.567f, 0.567f, 0.55f, 0.56f);

    public PlaneSelected() {
        acceptInput = true;
        packIndex = -1;
    }

    void Start() {
        // Needs a scene object named "Locks" that carries a Locks component.
        locks = (Locks) GameObject.Find("Locks").GetComponent(typeof(Locks));
        acceptInput = true;
        origColor = guiTexture.color;
        if (!pack) {
            if (locks.IsLocked(planeIndex)) {
                // The plane's lock status is used as an index into the menu's set of lock icon
                // templates.
                GUITexture lockTemplate = menuPlaneSelect.locks[locks.planeLockStatus[planeIndex]];
                lockGameObject = (GUITexture) Instantiate(lockTemplate, new Vector3(0, 0, 8), Quaternion.identity);
                lockGameObject.gameObject.SetActive(true);

                lockGameObject.pixelInset = lockTemplate.pixelInset;

                // The offset is minus one sixth of the icon width, so the icon overhangs the
                // tile's top-right corner; a 60 px icon sits at xMax-50 and sticks out 10 px.
                float offset = -lockGameObject.pixelInset.width / 6;
                Rect inset = lockGameObject.pixelInset;
                inset.x = guiTexture.pixelInset.xMax - lockGameObject.pixelInset.width - offset;
                lockGameObject.pixelInset = inset;

                inset = lockGameObject.pixelInset;
                inset.y = guiTexture.pixelInset.yMax - lockGameObject.pixelInset.height - offset;
                lockGameObject.pixelInset = inset;
            }
        }
    }

    void OnDisable() {
        selected = false;
    }

    public void SetAcceptInput(bool accept) {
        acceptInput = accept;
        backButton.SetAcceptInput(accept);
    }

    void Update() {
        // Toggles only when the state differs from the alert's visibility, so SetAcceptInput runs
        // once for each change.
        if (acceptInput && alertBox.gameObject.activeSelf) {
            SetAcceptInput(false);
        }

        if (!acceptInput && !alertBox.gameObject.activeSelf) {
            SetAcceptInput(true);
        }

        // While the alert is open, taps and highlighting are ignored.
        if (!acceptInput) {
            return;
        }

        foreach (Touch touch in Input.touches) {
            if (touch.phase == TouchPhase.Ended) {
                if (guiTexture.HitTest(touch.position)) {
                    if (!pack) {
                        // The rate prompt comes before the lock check and is saved to PlayerPrefs,
                        // so it appears only once across sessions.
                        if (ShouldShowRateAlert(planeIndex)) {
                            Locks.rateAlertShown = 1;
                            PlayerPrefs.SetInt("rate_shown", 1);
                            PlayerPrefs.Save();

                            Settings.planeIndex = planeIndex;
                            // Indices of -1 tell the alert that this is the rate prompt and not an
                            // unlock offer.
                            alertBox.planeIndex = -1;
                            alertBox.packIndex = -1;
                            alertBox.rateAlert = true;
                            alertBox.Setup();
                            alertBox.planeSelected = this;
                            alertBox.gameObject.SetActive(true);
                        } else if (!locks.IsLocked(planeIndex)) {
                            Settings.planeIndex = planeIndex;
                            // An unlocked plane goes straight to mission selection with its index
                            // stored in Settings.
                            Application.LoadLevel("MenuMissionSelect");
                        } else {
                            Settings.planeIndex = planeIndex;
                            alertBox.planeIndex = planeIndex;
                            alertBox.packIndex = -1;
                            alertBox.Setup();
                            alertBox.planeSelected = this;
                            alertBox.gameObject.SetActive(true);
                        }
                    } else {
                        alertBox.planeIndex = -1;
                        alertBox.packIndex = packIndex;
                        alertBox.Setup();
                        alertBox.planeSelected = this;
                        alertBox.gameObject.SetActive(true);
                    }
                }
            }
        }

        // Highlight pass: touches that are held or moving over the tile tint it.
        bool hit = false;

        foreach (Touch touch in Input.touches) {
            if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) {
                if (guiTexture.HitTest(touch.position)) {
                    // the script is attached to guiTexture, therefore it is perfectly valid to write this
                    guiTexture.color = selectedColor;
                    hit = true;
                }
            }
        }

        // The original color comes back only when no touch is on the tile and it has not been
        // tapped.
        if (!hit && !selected) {
            guiTexture.color = origColor;
        }

        // A tap that ends on the tile keeps the tint by marking the tile selected.
        foreach (Touch touch in Input.touches) {
            if (touch.phase == TouchPhase.Ended) {
                if (guiTexture.HitTest(touch.position)) {
                    guiTexture.color = selectedColor;
                    selected = true;
                }
            }
        }
    }

    public void ClearLock() {
        // Pack tiles never create a lock icon, so only plane tiles have one to hide.
        if (!pack && lockGameObject) {
            lockGameObject.enabled = false;
        }
    }

    public bool ShouldShowRateAlert(int planeIndex) {
        // True only for indices below 3, when the prompt has not been shown and there has been
        // more than one play.
        return planeIndex < 3 && Locks.rateAlertShown != 1 && Locks.numberOfPlays > 1;
    }

    public void OnAlertClose() {
        selected = false;
    }

    public void Main() {}
}
