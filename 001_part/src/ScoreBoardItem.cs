using UnityEngine;

/// <summary>
/// Holds three TextMesh references; Unity serializes public fields, so the Inspector can assign
/// them.
/// </summary>
public class ScoreBoardItem : MonoBehaviour {
	
	
	public TextMesh _TxtRank;
	public TextMesh _TxtName;
	public TextMesh _TxtScore;
}
