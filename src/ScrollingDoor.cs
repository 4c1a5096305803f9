/*
 * Moves two door halves back and forth between an open and a closed position with no end. Update
 * starts Close while the doors are open and Open while they are closed. Each coroutine waits a
 * random 5 to 19 seconds, then slides both halves at 10 units per second.
 */
using UnityEngine;
using System.Collections;

public class ScrollingDoor : MonoBehaviour {

	public Transform left;
	public Transform right;

	bool open;
	bool opening;
	bool closing;
	bool closed = true;
	
	void Start () {
	
	}

	void Update () {

		if (open && !closing){
			StartCoroutine(Close());
		}

		if (closed && !opening){
			StartCoroutine(Open());
		}
	}

	IEnumerator Open(){
		// The flags are set before the first yield, so Update cannot start a second Open while one
		// is running.
		opening = true;
		closed = false;
		yield return new WaitForSeconds(Random.Range(5, 20));
		Vector3 leftPosition = new Vector3(-29.17f, -15.6f, 0);
		Vector3 rightPosition = new Vector3(29.17f, -15.6f, 0);
		// Only the left half is checked, so the right half stops wherever it is when the left one
		// arrives.
		while (left.position != leftPosition){
			left.position = Vector3.MoveTowards(left.position, leftPosition, Time.deltaTime * 10f);
			right.position = Vector3.MoveTowards(right.position, rightPosition, Time.deltaTime * 10f);
			yield return null;
		}
		opening = false;
		open = true;
	}

	IEnumerator Close(){
		open = false;
		closing = true;
		yield return new WaitForSeconds(Random.Range(5, 20));
		Vector3 leftPosition = new Vector3(-14.4f, -15.6f, 0);
		Vector3 rightPosition = new Vector3(14.4f, -15.6f, 0);
		while (left.position != leftPosition){
			left.position = Vector3.MoveTowards(left.position, leftPosition, Time.deltaTime * 10f);
			right.position = Vector3.MoveTowards(right.position, rightPosition, Time.deltaTime * 10f);
			yield return null;
		}
		closing = false;
		closed = true;
	}

}
