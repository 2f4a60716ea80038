/*
 * Exposes the shop camera through a static instance so other code can turn its rendering on or off
 * with CameraActive once Awake has run.
 */
using UnityEngine;

public class ShopCamera : MonoBehaviour
{
    public static ShopCamera instance;
    public Camera currentCamera;

    void Awake()
    {
        instance = this;
        currentCamera = GetComponent<Camera> ();
    }

    void Start()
    {
        
    }

    void Update()
    {	
        
    }

    public void CameraActive(bool activated)
    {
        if (activated)
        {
            currentCamera.enabled = true;
        }
        else
        {
            currentCamera.enabled = false;
        }
    }
}
