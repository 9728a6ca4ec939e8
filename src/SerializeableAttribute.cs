using UnityEngine;

/// <summary>
/// Empty marker attribute, usable as [Serializeable]; it holds no data or behaviour.
/// </summary>
public class SerializeableAttribute : System.Attribute {}
