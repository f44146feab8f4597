/*
 * Plays a looping DOTween sequence on target that lifts, turns, flattens and slides it.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour {

	public Transform target;
	void Start () {

		
		Sequence mySequence = DOTween.Sequence();


	
		mySequence.Append(target.DOMoveY(2, 1));
		mySequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));

	
		mySequence.Append(target.DOScaleY(0.2f, 1));

	
		// Inserted at time 0 and lasting the sequence's full two seconds, this moves target 4
		// units along X from where it starts, and the whole sequence then yoyos four times.
		mySequence.Insert(0.0f, target.DOMoveX(4, mySequence.Duration()).SetRelative());

		
		mySequence.SetLoops(4, LoopType.Yoyo);
	}
	

}
