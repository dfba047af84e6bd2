/*
 * Keeps a screen marker over a target. Each frame the target is moved into camera space, kept at
 * least 1 unit in front, offset, then converted to viewport coordinates and clamped inside a
 * border.
 */
using UnityEngine;

public class Objective : MonoBehaviour {
	
	public Transform target;
	public bool clampToScreen = false;
	public float clampBorderSize = 0.05f;
	public bool useMainCamera = true;
	public Camera cameraToUse;
	private Camera cam;
	
	public Vector3 offset = Vector3.up;
	
	private Transform thisTransform;
	private Transform camTransform;
	
	void Start () {
		thisTransform = transform;
		if (useMainCamera) {
			cam = Camera.main;
		} else {
			cam = cameraToUse;
		}
		camTransform = cam.transform;
	}
	
	void Update () {
		Vector3 pos = camTransform.InverseTransformPoint(target.position);
		// Clamping local z to at least 1 keeps a target behind the camera from projecting mirrored
		// onto the screen.
		pos.z = Mathf.Max(pos.z, 1f);
		pos = camTransform.TransformPoint(pos + offset);
		
		thisTransform.position = cam.WorldToViewportPoint(pos);
		
		thisTransform.position = new Vector3(Mathf.Clamp(thisTransform.position.x, clampBorderSize,1-clampBorderSize), Mathf.Clamp(thisTransform.position.y, clampBorderSize, 1-clampBorderSize),thisTransform.position.z);
	}
}
