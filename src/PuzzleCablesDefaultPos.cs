/*
 * At scene start, sets this object's rotation from the defaultRotation Euler angles and its
 * position to defaultPos.
 */
using UnityEngine;

public class PuzzleCablesDefaultPos : MonoBehaviour {

    public Vector3 defaultPos;
    public Vector3 defaultRotation;
    // Use this for initialization
    void Start () {
        transform.rotation = Quaternion.Euler(defaultRotation);
        transform.position = defaultPos;

    }

}
