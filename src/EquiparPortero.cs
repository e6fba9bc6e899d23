using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The goalkeeper of the customization screen: dresses the player's kit and shows the name and
/// number.
/// </summary>
public class EquiparPortero : MonoBehaviour
{
    public Text nombre;
    public Text dorsal;
    public Texture[] pieles;

    /// <summary>
    /// Dresses the current kit in the whole bronze kit nombreEquipacion, tier 1, bonus 0. The
    /// gloves take the shorts' path, as Equipation's default does.
    /// </summary>
    public void VestirEquipationEntera(string nombreEquipacion, int numero)
    {
        Equipation equipation = GameManager.Instance.player.GetCurrentEquipation();
        string ruta = "Bronce/" + nombreEquipacion + "/" + nombreEquipacion;

        equipation.SetCamiseta(ruta + "Tshirt", 1, 0, false);
        equipation.SetPantalon(ruta + "Shorts", 1, 0, false);
        equipation.SetBotas(ruta + "Shoes", ruta + "Socks", 1, 0, false);
        equipation.SetGuantes(ruta + "Shorts", 1, 0, false);
        equipation.CalculateBonus();
    }

    public void CambiarNombre(string text)
    {
        GameManager.Instance.player.SetName(text);
        nombre.text = text;
    }

    public void CambiarDorsal(string text)
    {
        int numero = int.Parse(text);
        GameManager.Instance.player.SetNumber(numero);
        dorsal.text = numero + "";
    }

    /// <summary>
    /// Steps from the current skin to the next or previous one, wrapping both ways.
    /// </summary>
    public int ChangeSkin(bool next)
    {
        int piel = GameManager.Instance.player.GetCurrentEquipation().GetSkin() + (next ? 1 : -1);
        return (piel + pieles.Length) % pieles.Length;
    }

    public void Guardar()
    {
        GameManager.Instance.player.Save();
    }
}
