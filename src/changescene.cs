using UnityEngine;

/// <summary>
/// Loads the scene at build index N when NGUI sends OnClick to this object.
/// </summary>
public class changescene : MonoBehaviour
{	public int N;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	
	}
	private void OnClick(){
	Application.LoadLevel(N);
	
	
	
	}
}
