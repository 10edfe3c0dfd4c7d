/*
 * Lines up a row of child objects along x, one SelectionDist apart, and collects their SelZoom
 * components. It also precomputes one group position per child for later lerping. Index starts at
 * the last entry, which equals the group's current position.
 */
using UnityEngine;

public class SelectionGroup 
{
	public enum SelectionStatus
	{
		Next,
		Previous
	}

	public enum CameraView
	{
		Trucks,
		Players,
		HelpScreen,
		Store
	}

	public const float GROUP_DISTANCE = 0;
	
	public Transform Group;
	public Vector3[] LerpPos;
	
	public Transform[] ChildrenObj;
	public SelZoom[] Scripts;
	
	public int Index;
	
	public float SelectionDist;
	
	public SelectionStatus SelStatus;
	

	public static CameraView CamView;
	
	public float ViewPortSize;
	public Rect ViewPortRect;
	
	public SelectionGroup(Transform group, Transform[] lvlObjects, float distSel, float viewPortSize, Rect viewPort)
	{
		SelectionDist = distSel;
		
		Group = group;
		ChildrenObj = lvlObjects;
		
		ViewPortSize = viewPortSize;
		ViewPortRect = viewPort;
		
		SelStatus = SelectionStatus.Next;
		
		Vector3 selectionDist = new Vector3(SelectionDist, 0, 0);
		
		Scripts = new SelZoom[ChildrenObj.Length];
		
		// Index 0 is read without a check, so at least one child is required. Only this first
		// SelZoom is enabled here.
		Scripts[0] = ChildrenObj[0].GetComponent<SelZoom>();
		if(Scripts[0] != null)
			Scripts[0].enabled = true;
		
		for(int i=1; i<ChildrenObj.Length; ++i)
		{
			// Child i is placed i steps right of child 0; for example, a distSel of 2 puts child 3
			// at child 0 + (6,0,0).
			ChildrenObj[i].localPosition = ChildrenObj[0].localPosition+selectionDist*i;
			
			Scripts[i] = ChildrenObj[i].GetComponent<SelZoom>();
			
		}
		
		LerpPos = new Vector3[ChildrenObj.Length];
		LerpPos[LerpPos.Length-1] = Group.position;
		
		// Entry i is the group position shifted left by (Length-1-i) steps. With 3 children and
		// distSel 2, the entries are position-(4,0,0), position-(2,0,0) and position.
		for(int i=LerpPos.Length-2; i>=0; --i)
			LerpPos[i] = LerpPos[LerpPos.Length-1]-(selectionDist*(LerpPos.Length-(i+1)));
		
		Index = LerpPos.Length-1;
		
	}
}
