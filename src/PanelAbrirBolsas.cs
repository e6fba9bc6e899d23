/*
 * Shows a panel for opening bags of four tiers, listing how many of each the player owns. The
 * counts are refreshed on enable and whenever AbrirBolsa.onOpenBag fires, and the subscription is
 * removed on disable. OpenBag hands the tier to AbrirBolsa or opens the purchase panel when none
 * are left. Opening hides the ad banner and flies the panel out from its button; closing plays an
 * Animation, shows the banner again and only then deactivates the parent. During tutorial step 2
 * the covers are shown and the cancel button is locked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelAbrirBolsas : MonoBehaviour
{
    public Text[] textosCantidadBolsas;
    public AbrirBolsa bolsa;
    public GameObject panelCompraBolsas;
    public Transform botonAbrirPanel;

    public static Action onAbrirPanelBolsasButton;
    public static Action onOpenBag;

    public GameObject[] tapaderas;
    public Button cancelButton;

    public float openWindowSpeed = 8;

    private void OnEnable()
    {
        AbrirBolsa.onOpenBag += FillCantidadBolsas;
        FillCantidadBolsas();
    }

    private void OnDisable()
    {
        AbrirBolsa.onOpenBag -= FillCantidadBolsas;
    }

    private void FillCantidadBolsas()
    {
        Inventory internalInventory = GameManager.Instance.player.GetInventory();
        // Expects at least four count texts, where index i is bag tier i.
        for (int i = 0; i < 4; ++i)
        {
            textosCantidadBolsas[i].text = internalInventory.GetBags(i) + "";
        }
    }
    public void OpenBag(int tier)
    {
        if (GameManager.Instance.player.GetInventory().GetBags(tier) > 0)
        {
            bolsa.ChangeTier(tier);
            if(onOpenBag!=null)
            {
                onOpenBag();
            }

            // In tutorial step 2 the panel closes as soon as a bag is opened.
            if (HomeTutorialManager.GetCurrentTutorial() == 2)
            {
                transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            panelCompraBolsas.SetActive(true);
        }
    }

    public void TogglePanelAbrirBolsas()
    {
        if(onAbrirPanelBolsasButton!=null)
        {
            onAbrirPanelBolsasButton();
        }
        // The event fires before the toggle, whether the panel is opening or closing.
        transform.parent.gameObject.SetActive(!transform.parent.gameObject.activeInHierarchy);
    }

    public void AbrirPanelAbrirBolsas()
    {
        // The banner stays hidden while the panel is open and is shown again only at the end of
        // the closing coroutine.
        MacroAdsManager.Instance.HideBanner();

        if (HomeTutorialManager.GetCurrentTutorial() == 2)
        {
            for (int i = 0; i < tapaderas.Length; ++i)
            {
                tapaderas[i].SetActive(true);
            }
            cancelButton.interactable = false;
        }
        else
        {
            for (int i = 0; i < tapaderas.Length; ++i)
            {
                tapaderas[i].SetActive(false);
            }
            cancelButton.interactable = true;
        }
        transform.parent.gameObject.SetActive(true);
        if (onAbrirPanelBolsasButton != null)
        {
            onAbrirPanelBolsasButton();
        }
        StartCoroutine(AbrirPanelAbrirBolsasCoroutine());
    }

    private IEnumerator AbrirPanelAbrirBolsasCoroutine()
    {
        float lerp = 0;

        // The panel's current position is its resting place and must be read before the loop moves
        // it.
        Vector3 destination = transform.position;

        do
        {
            // A rate of openWindowSpeed per second (8 finishes in about 1/8 s). The panel flies
            // from the button to its resting place while growing from zero scale.
            lerp += Time.deltaTime * openWindowSpeed;
            transform.position = Vector3.Lerp(botonAbrirPanel.position, destination, lerp);
            transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, lerp);


            yield return null;
        } while (lerp < 1.0f);

        transform.position = destination;
        transform.localScale = Vector3.one;
    }

    public void CloseAbrirBolsasPanel()
    {
        StartCoroutine(CloseAbrirBolsasPanelCoroutine());
    }

    private IEnumerator CloseAbrirBolsasPanelCoroutine()
    {
        Animation closingAnimation = GetComponent<Animation>();
        closingAnimation.Play();
        // Deactivating the parent would stop this coroutine, so it waits for the animation and
        // makes deactivation the last step.
        yield return new WaitWhile(() => { return closingAnimation.isPlaying; });
        MacroAdsManager.Instance.ShowBanner();

        transform.parent.gameObject.SetActive(false);
    }

    public void UpdateNumeroBolsas(int index)
    {
        textosCantidadBolsas[index].text = GameManager.Instance.player.GetInventory().GetBags(index) + "";
    }
}
