using UnityEngine;

/// <summary>
/// The number a turtle carries in Game4. While isdragging it follows the pointer; dropped on the
/// answer box named "AnswerBox" + this object's name it stays there when it is a right answer,
/// otherwise it goes back to where the drag began.
/// </summary>
public class DragingNumberGame4 : MonoBehaviour
{
	public bool rightAnswer;
	public bool isdragging;
	public GameObject target;
	public int numberOption;
	
	Vector3 dragStart;
	
	void OnMouseDown()
	{
		if(!isdragging)
		{
			return;
		}
		dragStart = transform.localPosition;
		// the other numbers stop taking touches while this one is dragged
		target.GetComponent<Game4>().ColliderActivate(numberOption);
	}
	
	void OnMouseDrag()
	{
		if(!isdragging)
		{
			return;
		}
		Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		transform.position = new Vector3(wp.x, wp.y, transform.position.z);
	}
	
	void OnMouseUp()
	{
		if(!isdragging)
		{
			return;
		}
		Transform box = target.GetComponent<Game4>().boxParent.FindChild("AnswerBox" + gameObject.name);
		if(rightAnswer && box != null && box.GetComponent<Collider2D>().OverlapPoint(transform.position))
		{
			transform.position = new Vector3(box.position.x, box.position.y, transform.position.z);
			isdragging = false;
			target.SendMessage("CheckingEndCondition");
		}
		else
		{
			transform.localPosition = dragStart;
			controller.s_instance.runAnimation(controller.animationToRun.noor_wrong);
		}
		target.GetComponent<Game4>().ColliderActivate(0);
	}
}
