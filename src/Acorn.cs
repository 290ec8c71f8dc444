/*
 * Empty marker component that AcornTaking finds through IAcorn, then destroys.
 */
using UnityEngine;

public class Acorn : MonoBehaviour, IAcorn
{
}
