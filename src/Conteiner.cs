using UnityEngine;

/// <summary>
/// An object of a Core with its function name, as GetObjByFunc returns them.
/// </summary>
public class Conteiner
{
    public GameObject GO;
    public string func;
}
