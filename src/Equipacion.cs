using UnityEngine;


/// <summary>
/// Clase para las equipaciones que sacan la foto en el final del partido
/// </summary>
[System.Serializable]
public class Equipacion
{

    public Texture Camiseta;
    public Texture Pantalon;
    public Texture Calcetines;
    public Texture Botas;
    /// <summary>
    /// Stays black unless changed in the Inspector.
    /// </summary>
    public Color ColorTexto = Color.black;
}
