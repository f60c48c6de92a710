/*
 * Steps the horizontal level scroller between stops 0, 0.486 and 0.972; next moves one stop right,
 * previous one left, so 0.3 goes next to 0.486.
 */
using UnityEngine;

public class SliderLevels : MonoBehaviour {

	private tk2dUIScrollableArea layout;
	
	void Start () {
		layout = GameObject.Find("ScrollableArea_Horizontal").GetComponent<tk2dUIScrollableArea>();

	}

	
	public void NextSliderPosition(){
		if(layout.Value >= 0 && layout.Value <= 0.47f){
			layout.Value = 0.486f;
		}else if(layout.Value >= 0.47f && layout.Value <= 0.97f){
			layout.Value = 0.972f;
		}
	}
	public void PreviousSliderPosition(){
		if(layout.Value > 0.486f){
			layout.Value = 0.486f;
		}else if(layout.Value >= 0 && layout.Value <= 0.486f){
			layout.Value = 0;
		}
	}
}
