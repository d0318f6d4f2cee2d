/*
 * While the left mouse button is held, casts a 3D ray from Camera.main through the pointer and
 * logs the name of every collider it passes through.
 */
using UnityEngine;

public class raycasttest : MonoBehaviour {

	
	void Start () {
	
	}
	void Update () {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Input.GetMouseButton(0))
       {
           RaycastHit[] hits;
           hits = Physics.RaycastAll(ray);
           foreach (RaycastHit hit in hits)
           {
               Debug.Log(hit.collider.gameObject.name);
           }
       }
	
	}
}
