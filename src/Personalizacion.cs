/*
 * Runs the character customization screen: it cycles the preview keeper through five named
 * outfits, forwards name and number edits, and stores the skin index that the keeper returns in
 * the player's equipment. The exit button saves and returns home only once the player has a name
 * and a positive number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Personalizacion : MonoBehaviour {

    public EquiparPortero portero;

    private int EquipacionSeleccionada = 0;
    private string[] nombreEquipacionesPreview = { "crimson", "kodak", "dolphin", "quake", "sailor"};

    private IEnumerator Start()
    {
        // Waiting one frame dresses the keeper after the Start of every object in the scene has
        // run.
        yield return null;
        portero.VestirEquipationEntera(nombreEquipacionesPreview[EquipacionSeleccionada], EquipacionSeleccionada);
    }

    public void OnNombreChanged(string nombre)
    {
        // Names that are empty or contain a space are ignored; accepted names are upper-cased.
        if (!nombre.Contains(" ") && nombre.Length > 0)
        {
            nombre = nombre.ToUpper();
            portero.CambiarNombre(nombre);
        }
    }

    public void OnNumeroChanged(string number)
    {
        // Only empty input is ignored; the number is passed on as typed.
        if (number.Length > 0)
        {
            portero.CambiarDorsal(number);
        }
    }

    public void OnNextEquipacionButton()
    {
        // The index wraps around in both directions: next from 4 goes to 0, and previous from 0
        // goes to 4.
        EquipacionSeleccionada++;
        if (EquipacionSeleccionada >= nombreEquipacionesPreview.Length)
        {
            EquipacionSeleccionada = 0;
        }
        portero.VestirEquipationEntera(nombreEquipacionesPreview[EquipacionSeleccionada], EquipacionSeleccionada);
    }

    public void OnPrevEquipacionButton()
    {
        EquipacionSeleccionada--;
        if (EquipacionSeleccionada < 0)
        {
            EquipacionSeleccionada = nombreEquipacionesPreview.Length - 1;
        }
        portero.VestirEquipationEntera(nombreEquipacionesPreview[EquipacionSeleccionada], EquipacionSeleccionada);
    }

    public void OnNextPielButton()
    {
        // ChangeSkin returns the new skin index, which is stored in the player's current
        // equipment.
        GameManager.Instance.player.GetCurrentEquipation().SetSkin(portero.ChangeSkin(true));
    }

    public void OnPrevPielButton()
    {
        GameManager.Instance.player.GetCurrentEquipation().SetSkin(portero.ChangeSkin(false));
    }

    public void OnExitbutton()
    {
        // The check reads the player's saved name and number, not the text fields; if either is
        // missing the button does nothing.
        if (GameManager.Instance.player.GetName().Length > 0 && GameManager.Instance.player.GetNumber() > 0)
        {
            portero.Guardar();
            SceneLoader.Instance.LoadScene("Home");
        }
    }
}
