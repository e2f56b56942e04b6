/*
 * Draws a row of page dots, one per page, with the selected page shown by the "on" prefab.
 * Changing the selection destroys and re-instantiates dots: the old selected dot becomes an "off"
 * dot and the new page gets an "on" dot. Init must run before SelectPage, because it sets the
 * parent and fills the point list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PagePointController
{
	private IGameObject parent;
	private List<GameObject> points;
	private Vector3 startPointPos;
	private int numberPages;
	private float pointsDistance = 60.0f;
	private int selectedPage = -1;
	
	public PagePointController()
	{
		points = new List<GameObject>();
	}
	
	public void Init(IGameObject parent, Vector3 startPointPos, int numberPages)
	{
		this.parent = parent;
		this.startPointPos = startPointPos;
		this.numberPages = numberPages;
		
		for(int i = 0; i < numberPages; i++) {
			GameObject point = null;
			if(i != 0) {
				point = Object.Instantiate(PrefabsHolder.GetDotOffPrefab()) as GameObject;
			} else {
				point = Object.Instantiate(PrefabsHolder.GetDotOnPrefab()) as GameObject;
			}
			
			point.transform.parent = parent.GetGameObject().transform;
			point.transform.localPosition = GetPagePos(i, numberPages);
			points.Add(point);
		}
		
		// Page 0 counts as selected after Init, matching the "on" dot created at index 0.
		selectedPage = 0;
	}
	
	public void SelectPage(int page)
	{
		// Out-of-range pages and the page that is already selected are ignored.
		if(page >= 0 && page < numberPages && page != selectedPage)
		{
			Unselect(selectedPage);
			if(points[page]) {
				Object.Destroy(points[page]);
				points[page] = null;
			}
			points[page] = Object.Instantiate(PrefabsHolder.GetDotOnPrefab()) as GameObject;
			points[page].transform.parent = parent.GetGameObject().transform;
			points[page].transform.localPosition = GetPagePos(page, numberPages);
			selectedPage = page;
		}
	}
	
	private void Unselect(int page)
	{
		if(page >= 0 && page < points.Count)
		{
			if(points[page]) {
				Object.Destroy(points[page]);
				points[page] = null;
			}
			points[page] = Object.Instantiate(PrefabsHolder.GetDotOffPrefab()) as GameObject;
			points[page].transform.parent = parent.GetGameObject().transform;
			points[page].transform.localPosition = GetPagePos(page, points.Count);
		}
	}
	
	private Vector3 GetPagePos(int page, int pagesCount)
	{
		// Centres the row on startPointPos. With 3 pages and spacing 60, page 0 sits at x-60, page
		// 1 at x and page 2 at x+60.
		return new Vector3(
			startPointPos.x - ((((float)pagesCount) - 1.0f) / 2.0f - (float)page) * pointsDistance, 
			startPointPos.y,
			startPointPos.z);
	}
}
