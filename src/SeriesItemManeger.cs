using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The selected model series and the series lists; SeriesList[0] is the favourites list.
/// </summary>
public class SeriesItemManeger : MonoBehaviour {
	public GameObject Selected;
	public List<int> SeriesListPage = new List<int>();
	public List<GameObject> SeriesList = new List<GameObject>();
}
