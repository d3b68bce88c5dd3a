/*
 * Copies one rendered camera frame into a Texture2D when a shared game event fires or Capture is
 * called. Capture only points the camera at the render texture and sets a flag. The pixel copy
 * happens later in OnPostRender, after the camera has drawn into that texture, and then the camera
 * is sent back to normal output.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CaptureCamera : MonoBehaviour {
    public GameEvent CaptureScreenEvent;
    public Camera CaptureCam;
    public Texture2D texture;
    public RenderTexture renderTexture;

    private bool grab;

	private void Awake()
	{
        CaptureScreenEvent.Event += Capture;

        if (CaptureCam == null)
        {
            CaptureCam = GetComponent<Camera>();
        }
	}

	private void OnDestroy()
	{
        CaptureScreenEvent.Event -= Capture;
	}

	public void Capture()
    {
        Capture(texture);
    }

    public void Capture(Texture2D tex)
    {
        texture = tex;
        CaptureCam.targetTexture = renderTexture;
        grab = true;
    }

    private void OnPostRender()
    {
        if (grab)
        {
            RenderTexture.active = renderTexture;
            // ReadPixels reads from RenderTexture.active, which is why it is set just before this
            // call.
            texture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
            texture.Apply();
            // Back to the screen, so the camera stops rendering offscreen after the grab.
            RenderTexture.active = null;
            CaptureCam.targetTexture = null;
            grab = false;
        }
    }
}
