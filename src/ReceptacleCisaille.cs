using UnityEngine;

/// <summary>
/// Start and Update are empty; the component only carries IReceptacleCisaille.
/// </summary>
public class ReceptacleCisaille : MonoBehaviour, IReceptacleCisaille
{
    private void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
}
