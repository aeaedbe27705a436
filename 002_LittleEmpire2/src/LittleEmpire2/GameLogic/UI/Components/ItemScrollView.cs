using System.Collections.Generic;

using UnityEngine;
 
namespace LittleEmpire2.GameLogic.UI.Components
{
	/// <summary>
	/// Grid of item icons cloned from a template sprite, with one shared count label.
	/// </summary>
	public class ItemScrollView: MonoBehaviour
	{
		public UIGrid Grid;
		public UISprite ItemSprite;
		public UILabel countLabel;
		
		private List<GameObject> _itemList = new List<GameObject>();
		
		
		/// <summary>
		/// Cells are 1.5 times the trigger sprite's width, e.g. width 80 gives 120-unit cells.
		/// </summary>
		void Start()
		{
			UISprite trigger = GetComponent<UISprite> ();
			// Re-configure grid settings
			Grid.cellWidth = Grid.cellHeight = trigger.width * 1.5f;
			
			// Reposition grid
			UpdateGridLayout();
		}
		
		
		/// <summary>
		/// Each call overwrites the shared count label, so it shows the count of the last item
		/// added.
		/// </summary>
		public void AddItem(string itemIcon, int itemCount)
		{
			GameObject itemObj = Object.Instantiate(ItemSprite.gameObject) as GameObject;
			itemObj.SetActive(true);
			
			// Set to be child of grid
			itemObj.transform.parent = Grid.transform;
			itemObj.transform.localScale = Vector3.one;
			// The clone is placed by Grid.Reposition, so call UpdateGridLayout after adding items.
			itemObj.transform.localPosition = Vector3.zero;	// Will be adjust in grid
			itemObj.transform.localRotation = Quaternion.identity;
			
			// Add to list
			_itemList.Add(itemObj);
			
			// Set icon
			UISprite itemSprite = itemObj.GetComponent<UISprite>();
			itemSprite.spriteName = itemIcon;
			
			// Set item count
			countLabel.text = itemCount.ToString();
		}
		
		
		
		/// <summary>
		/// Destroy takes effect at the end of the frame, so the children stay under the grid until
		/// then.
		/// </summary>
		public void RemoveAllItems()
		{
			foreach(GameObject itemObj in _itemList)
			{
				Destroy(itemObj);
			}
			
			_itemList.Clear();
		}
		
		
		public void UpdateGridLayout()
		{
			// Set grid-layout
			Grid.Reposition();
		}
	}
}
