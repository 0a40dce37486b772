using UnityEngine;

/// <summary>
/// Marks an ally, which carries an ArmaAliado beside it; GameLevel collects them into listIa.
/// </summary>
public class Aliado : MonoBehaviour
{
}
