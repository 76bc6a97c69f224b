/*
 * Shows a promotion dialog filled from PluginManager when it has a non-empty click URL, and closes
 * the dialog otherwise. The icon is downloaded in a coroutine and shown as a sprite. Install opens
 * the click URL. Cancel slides the panel out and then closes the dialog half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PromoDialog : MyDialog {

    public static PromoDialog Instance;
    public Animator PromoPanelAnimation;

    public Text Promo_Title_Text;
    public Text Promo_Description_Text;
    public Image Promo_Image;

    private void Awake() {
        Instance = this;
    }

    public override void ShowDialog() {
        if (PluginManager.Instance.getPromoClickUrl() != null && PluginManager.Instance.getPromoClickUrl().Length > 0) {
            Promo_Title_Text.text = PluginManager.Instance.getPromoTitle();
            // An empty description or icon URL leaves the existing text or image in place.
            if (PluginManager.Instance.getPromoDesc().Length > 0) {
                Promo_Description_Text.text = PluginManager.Instance.getPromoDesc();
            }

            if (PluginManager.Instance.getPromoIconUrl().Length > 0) {
                StartCoroutine(LoadPromoImage(PluginManager.Instance.getPromoIconUrl()));
            }

            PromoPanelAnimation.Play("ChoosePlayerControlPanel_SlideIn");
        }
        else {
            DisablePromoDialog();
        }
    }

    IEnumerator LoadPromoImage(string url) {
        WWW www = new WWW(url);
        yield return www;

        // Each read of www.texture makes a new texture, so it is read once.
        Texture2D texture = www.texture;
        if (texture != null) {
            // The sprite uses the whole downloaded texture, with its pivot at the bottom-left
            // corner.
            Promo_Image.sprite = Sprite.Create(texture,
                           new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            Promo_Image.gameObject.SetActive(false);
            Promo_Image.gameObject.SetActive(true);
        }
        // Disposed only after the texture has been read.
        www.Dispose();
    }

    public void OnClickInstallYes() {
        SoundManager.Instance.PlayButtonClickAudio();
        PluginManager.Instance.openUrl(PluginManager.Instance.getPromoClickUrl());
    }

    public void OnClickInstallCancel() {
        SoundManager.Instance.PlayButtonClickAudio();
        PromoPanelAnimation.Play("ChoosePlayerControlPanel_SlideOut");
        // The delay lets the 0.5 s slide-out play before the dialog is disabled.
        Invoke("DisablePromoDialog", 0.5f);
    }

    private void DisablePromoDialog() {
        // Closes dialog 1 on the home screen when it is active in the hierarchy, and dialog 4 on
        // UI_Manager otherwise.
        if (HomeScreenUIManager.Instance != null && HomeScreenUIManager.Instance.gameObject.activeInHierarchy) {
            HomeScreenUIManager.Instance.DisableDialog(1);
        }
        else {
            UI_Manager.Instance.DisableDialog(4);
        }
    }
}
