/*
 * Component whose OnDrag method is empty, so drags reaching it have no effect.
 */
using UnityEngine;

public class test : MonoBehaviour {

    void OnDrag()
    {
    }

}
