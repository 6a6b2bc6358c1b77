using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays out its active children one under another, sorted by name, _CellHeight apart, from its
/// origin downward.
/// </summary>
public class SBGrid : MonoBehaviour {
	public float			_CellHeight		= 1.0f;

	public void Reposition() {
		List<Transform> pList = new List<Transform>();
		foreach(Transform child in transform) {
			if(child.gameObject.activeSelf) {
				pList.Add(child);
			}
		}
		pList.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for(int i = 0; i < pList.Count; i++) {
			pList[i].localPosition = new Vector3(0f, -i * _CellHeight, 0f);
		}
	}
}
