/*
 * Sets up DOTween with safe mode on and error-only logging, then moves this object to (2, 2, 2)
 * over one second.
 */
using DG.Tweening;
using UnityEngine;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;

    // Use this for initialization
    void Start ()
    {


        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
        transform.DOMove(new Vector3(2, 2, 2), 1f);


    }
}
