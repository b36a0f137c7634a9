/*
 * Each frame, copies the assigned camera's projection matrix into the _tMatrix property of every
 * listed material, if a camera is set.
 */
using UnityEngine;

public class setCustomSphereMappingData : MonoBehaviour {

	public Camera sphereCamera = null;
	public Material[] materialArray;


	void Start () {
		
	}

	void Update () {
		
		if(sphereCamera != null) {

			Matrix4x4 projectionMatrix = sphereCamera.projectionMatrix;

			foreach(Material mate in materialArray) {
				mate.SetMatrix("_tMatrix", projectionMatrix);
			}

		}
	}
}
