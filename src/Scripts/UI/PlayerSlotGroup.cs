/*
 * Holds the player cards placed in one formation slot and lays them out. AddChild and RemoveChild
 * set isDirty only when membership actually changes. AlignChildren then gives each card a grid
 * point from gridConfig and a target position, and clears the flag. The highlight methods show
 * either a red marker for a mismatched player type or a pulsing green one.
 */
using System;
using System.Linq;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
	using System.Collections.Generic;
	using Teams;
	using UnityEngine;
	using DG.Tweening;
	
	public class PlayerSlotGroup : MonoBehaviour
	{
		public delegate void DropPlayerHandler(PlayerSlotGroup group, PlayerDragHandler player);
		
		public DropPlayerHandler OnDropPlayer;
		
		public int maxChilds = 1;
		
		public List<IPlayerDragHandler> childList = new List<IPlayerDragHandler>();
		
		public PlayerTypes groupType;
		
		public SlotGroupAlignment groupAlignment;
		
		public Image highlight;
		
		public bool isDirty = false;

		/// <summary>
		/// Horizontal x offsets by child count; for example, two children go to -75 and 75. There
		/// is no entry for more than three children, so that lookup throws KeyNotFoundException.
		/// </summary>
		private Dictionary<int, List<int>> PlayerOffsets = new Dictionary<int, List<int>> {
					{ 0, new List<int> { 0 } },
					{ 1, new List<int> { 0 } },
					{ 2, new List<int> { -75, 75 } },
					{ 3, new List<int> { -100, 0, 100 } }
		};

		public Dictionary<int, List<GridPoint>> gridConfig;
		
		private Tween highlightTween;

		public void RemoveChild(IPlayerDragHandler child)
		{
			if (childList.Contains(child))
			{
				childList.Remove(child);
				isDirty = true;
			}
		}
		
		public void AddChild(IPlayerDragHandler child)
		{
			if (!childList.Contains(child))
			{
				childList.Add(child);
				isDirty = true;
			}
		}
		
		public bool CanAddChild()
		{
			return childList.Count < maxChilds;
		}
		
		public void AlignChildren()
		{
			Canvas.ForceUpdateCanvases();
			if (isDirty && childList.Count > 0)
			{

				// gridConfig needs an entry for the current child count, with one grid point per
				// card index used below.
				var grid = gridConfig[childList.Count];

				if (groupAlignment.Equals(SlotGroupAlignment.Horizontal))
				{
					var offsets = PlayerOffsets[childList.Count];
					// Cards are sorted left to right by their order value, so the leftmost card
					// takes the first offset and the first grid point.
					var byX = childList.OrderBy(c => c.GetOrderX()).ToArray();
					
					for (var i = 0; i < byX.Length; i++)
					{
						var slot = byX[i];
						var playerOffset = offsets[i];
						var gridpoint = grid[i];

						slot.GridPosition = gridpoint;
						slot.MoveToPosition(new Vector2(playerOffset, transform.localPosition.y));
					}
				}
				else
				{
					for (var i = 0; i < childList.Count; i++)
					{
						var slot = childList[i];
						float playerOffset = 0;
						var index = -1;

						// A card above the group's world y moves 50 units above the group's local
						// y and takes grid point 1. Any other card moves 50 below and takes grid
						// point 0, so two cards on the same side share a slot.
						if (slot.GetOrderY() > transform.position.y)
						{
							playerOffset = transform.localPosition.y + 50f;
							index = 1;
						}
						else
						{
							playerOffset = transform.localPosition.y - 50f;
							index = 0;
						}
						var gridpoint = grid[index];

						slot.GridPosition = gridpoint;
						slot.MoveToPosition(new Vector2(transform.localPosition.x, playerOffset));
					}
				}
			
				isDirty = false;
			}
		}

		public void SetHighlightEnabled(bool isEnabled, PlayerTypes type)
		{
			// Only a group whose type differs from the given type shows the red highlight; a
			// matching group is left unchanged.
			if (!groupType.Equals(type))
			{
				highlight.color = Color.red;
				highlight.gameObject.SetActive(isEnabled);
			}
		}

		public void SetHighlightTween(bool isEnabled)
		{
			highlight.gameObject.SetActive(isEnabled);
			highlight.color = Color.green;
	
			if (isEnabled)
			{
				// Fades to half alpha over one second and back, looping without end until the
				// tween is killed.
				highlightTween = highlight.DOFade(.5f, 1f).SetLoops(-1, LoopType.Yoyo);
			}
			else
			{
				highlightTween.Kill();
			}
		}
	}
}
