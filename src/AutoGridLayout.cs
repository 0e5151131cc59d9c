/*
 * Grid layout that works out its cell size from its own rect. Given a fixed column or row count,
 * it derives the other count from the number of children and splits the remaining width and height
 * evenly after spacing and padding.
 */
using UnityEngine;
using UnityEngine.UI;
[AddComponentMenu("Layout/Auto Grid Layout Group" , 152)]
[ExecuteInEditMode]
public class AutoGridLayout : GridLayoutGroup {
	[SerializeField]
	private bool m_IsColumn;//是否按列数排  否则就是按行数
	[SerializeField]
	private int m_Column =1;//列数
	[SerializeField]
	private int m_Row =1;//行数
	/// <summary>
	/// 计算水平布局
	/// </summary>
	public override void CalculateLayoutInputHorizontal()
	{
		base.CalculateLayoutInputHorizontal ();
		float columns = -1;
		float rows = -1;
		if(m_IsColumn){//按列数排
			columns = m_Column;
			if(columns <= 0){
				columns = 1;
			}
			// Seven children in 3 columns give ceil(2.33) = 3 rows.
			rows = Mathf.CeilToInt(this.transform.childCount/columns);
		}else{
			rows = m_Row;
			if (rows <= 0) { 
				rows = 1;
			}
			columns = Mathf.CeilToInt(this.transform.childCount/rows);
		}
		
		float cellHeight = (rectTransform.rect.height - (rows-1)*base.spacing.y  - (base.padding.top + base.padding.bottom));
		// A grid 300 wide with spacing 10, no padding and 3 columns gives cells (300 − 20) / 3 =
		// 93.3 wide.
		float cellWidth = (rectTransform.rect.width - (columns-1)*base.spacing.x    - (base.padding.right + base.padding.left));
		Vector2 size  = new Vector2 (cellWidth / columns, cellHeight /rows);
		base.cellSize = size;
	}
}
