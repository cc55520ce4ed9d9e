using UnityEngine;

/// <summary>
/// Holds a reference to the video coin object.
/// </summary>
public class EndDialog : MonoBehaviour
{
    public GameObject _videoCoin;
    
    // Use this for initialization
    private void Start()
    {
    }
}
