/*
 * Keeps drag-and-drop of player tokens between slot groups in step with the view model's grid
 * positions. Handlers are registered through AddDragHandlerAtPosition, which picks a group from
 * the grid point's player type and places the token at that group's position plus an offset.
 * AddListener must then be called so drag events reach this class. During a drag, currentDragGroup
 * follows the group under the pointer and holds the shared shadow placeholder, while
 * initialDragGroup remembers the group the token left. On drop, the children of both groups report
 * their grid positions to the view model.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    public class FormationDragDelegate
	{
		/// <summary>
		/// Must be assigned before any lookup; FindGroupByType scans it in order and returns the
		/// first group with a matching type.
		/// </summary>
		public PlayerSlotGroup[] groupHandler;
		/// <summary>
		/// Every registered token. Listener wiring, raycast toggling and lookup by id all iterate
		/// this list.
		/// </summary>
		public List<PlayerDragHandler> playerHandler = new List<PlayerDragHandler>();
        /// <summary>
        /// One placeholder shared by all drags. It is added as a child of the hovered group so that
        /// group makes room for the drop.
        /// </summary>
        public ShadowDragHandler shadow;

        public delegate void ClickPlayerDelegate( string playerId );
        public ClickPlayerDelegate ClickPlayer;
        public Action<PlayerDragHandler> OnPlayerEndDrag;

		/// <summary>
		/// The group currently holding the shadow, or null when the pointer is over no group or
		/// over a group with no free slot.
		/// </summary>
		private PlayerSlotGroup currentDragGroup;
		private PlayerSlotGroup initialDragGroup;

        public IFormationViewModel formationViewModel;

        public FormationDragDelegate(IFormationViewModel formationViewModel)
        {
            this.formationViewModel = formationViewModel;
        }

        //INILIALISATION, SETUP

        public void AlignPlayers()
        {
            foreach (PlayerSlotGroup group in groupHandler)
                group.AlignChildren();
        }

        public void AddDragHandlerAtPosition(PlayerDragHandler dragHandler, GridPoint gridPosition)
        {
            playerHandler.Add(dragHandler);
            AsignPlayerToGroup(dragHandler, gridPosition);
        }

        private void AsignPlayerToGroup(PlayerDragHandler dragHandler, GridPoint gridPosition)
        {
            PlayerTypes type = GetTypeByPosition(gridPosition);
            PlayerSlotGroup group = FindGroupByType(type);

            AsignInitialPositionToPlayer(dragHandler, gridPosition, group);
			AddPlayerToGroup(dragHandler, group);
		}

        private void AsignInitialPositionToPlayer(PlayerDragHandler dragHandler, GridPoint gridPosition, PlayerSlotGroup group)
        {
            // Grid points with no offset entry leave the token's local position unchanged.
            if (Constants.GridPointOffset.ContainsKey(gridPosition))
            {
                Vector2 positionOffset = Constants.GridPointOffset[gridPosition];
                // The offset is relative to the group. For example, a group at (100, 50) with
                // offset (-20, 10) puts the token at (80, 60).
                dragHandler.RectTransform.localPosition = new Vector2(group.transform.localPosition.x + positionOffset.x, group.transform.localPosition.y + positionOffset.y);
            }
        }

        /// <summary>
        /// Re-parents each token to the group for its current grid point. Entries whose id has no
        /// registered handler are skipped.
        /// </summary>
        public void UpdateHandlerToPosition()
        {
            foreach (var entry in formationViewModel.viewFormation)
            {
                string playerID = entry.Key;
                GridPoint gridPosition = entry.Value;

                PlayerDragHandler handler = GetHandlerByID(playerID);
                if (handler != null)
                {
                    // The token is removed first so it is never a child of two groups.
                    handler.ParentGroup.RemoveChild(handler);

                    AsignPlayerToGroup(handler, gridPosition);
                }
            }
        }

        private PlayerDragHandler GetHandlerByID(string playerID)
        {
            foreach (PlayerDragHandler handler in playerHandler)
                if (handler.PlayerId == playerID)
                    return handler;

            return null;
        }

        //LISTENER

        public void AddListener()
        {
            foreach (PlayerDragHandler handler in playerHandler)
            {
                // Each call adds another subscription, so AddListener should run once per
                // RemoveListener.
                handler.OnClick += new PlayerDragHandler.PlayerClickEventHandler(OnPlayerClickHandler);
                handler.OnPlayerStartDrag += new PlayerDragHandler.PlayerDragEventHandler(OnPlayerStartDragHandler);
                handler.OnPlayerDrag += new PlayerDragHandler.PlayerDragEventHandler(OnPlayerDragHandler);
                handler.OnPlayerEndDrag += new PlayerDragHandler.PlayerDragEventHandler(OnPlayerEndDragHandler);
            }
        }

        public void RemoveListener()
        {
            foreach (PlayerDragHandler handler in playerHandler)
            {
                handler.OnClick -= OnPlayerClickHandler;
                handler.OnPlayerStartDrag -= OnPlayerStartDragHandler;
                handler.OnPlayerDrag -= OnPlayerDragHandler;
                handler.OnPlayerEndDrag -= OnPlayerEndDragHandler;
            }
        }

		//HANDLER
        private void OnPlayerClickHandler(PlayerDragHandler player, string playerID)
        {
            // No subscriber means clicks are ignored.
            if (ClickPlayer != null)
            {
                ClickPlayer(playerID);
            }
        }

		private void OnPlayerStartDragHandler(PointerEventData eventData, PlayerDragHandler player)
		{
			// Raycasting is switched off on every handler for the whole drag and switched back on
			// in the end-drag handler.
			UpdatePlayerGroupRaycasts(false);

			PlayerSlotGroup group = FindGroupByType(player.PlayerType);
			// Highlights the group matching the dragged player's type, wherever the token
			// currently sits.
			group.SetHighlightTween(true);

			currentDragGroup = player.ParentGroup;
			initialDragGroup = currentDragGroup;

			// The token leaves its group at once, so the remaining children realign and close the
			// gap.
			player.ParentGroup.RemoveChild(player);

			AlignPlayers();
		}

		private void OnPlayerDragHandler(PointerEventData eventData, PlayerDragHandler player)
		{
			var group = GetGroupFromPointerData(eventData);

			if (group != null)
			{
				// The shadow only moves when the pointer enters a different group. Staying over
				// the same group keeps it where it is.
				if (currentDragGroup != group)
				{
					RemoveShadowFromPreviousGroup(player);

					currentDragGroup = group;
					currentDragGroup.SetHighlightEnabled(true, player.PlayerType);
					// A full group becomes current but gets no shadow.
					if (currentDragGroup.CanAddChild())
					{
                        shadow.gameObject.SetActive(true);
                        // Green marks a group of the player's own type and red any other type.
                        shadow.ShadowImage.color = currentDragGroup.groupType == player.PlayerType ? Color.green : Color.red;
                        shadow.gameObject.transform.position = player.transform.position;

                        currentDragGroup.AddChild(shadow);
					}
				}
			}
			else
			{
				// Leaving every group clears currentDragGroup, so the block below is skipped.
				RemoveShadowFromPreviousGroup(player);
			}

			if (currentDragGroup != null)
			{
				// The shadow's temporary position follows the token on every drag event while a
				// group is current.
				shadow.TemporaryPosition = player.transform.position;
				currentDragGroup.isDirty = true;
			}

			AlignPlayers();
		}

		private void OnPlayerEndDragHandler(PointerEventData eventData, PlayerDragHandler target)
		{
			UpdatePlayerGroupRaycasts(true);

			var group = GetGroupFromPointerData(eventData);
			HighlightPlayerSlotGroup(target.PlayerType, false);
			// The shadow is cleared before the real token is added, so it does not take a slot.
			RemoveShadowFromPreviousGroup(target);

			// A drop outside any group, or on a full group, falls back to the token's ParentGroup.
			if (group == null || !group.CanAddChild())
			{
				group = target.ParentGroup;
			}

            // Logs and stops without touching the view model when either group or its child list
            // is missing.
            if (group == null || initialDragGroup == null || group.childList == null || initialDragGroup.childList == null) {
                Debug.LogWarning("A player slot group is null, group: " + group + " initialDragGroup: " + initialDragGroup);
                return;
            }

            AddPlayerToGroup(target, group);
			AlignPlayers();

			// update player position in playerdata
			UpdateChildGridPositions(group);
			UpdateChildGridPositions(initialDragGroup);

			initialDragGroup = null;
			currentDragGroup = null;

            // Fires after the view model has been updated.
            if (OnPlayerEndDrag != null)
            {
                OnPlayerEndDrag(target);
            }
		}
		
		//-- SLOT GROUP EVENTS

		public void HighlightPlayerSlotGroup(PlayerTypes groupType, bool enabled)
		{
			var group = FindGroupByType(groupType);
			group.SetHighlightTween(enabled);
		}

		//-- UTILS

        private PlayerSlotGroup GetGroupFromPointerData(PointerEventData eventData)
        {
            PlayerSlotGroup group = null;
            GameObject go = eventData.pointerCurrentRaycast.gameObject;
            if (go != null)
            {
                // GetComponentInParent also checks the hit object itself, so a hit on a group or
                // any of its descendants resolves to that group.
                group = go.GetComponentInParent<PlayerSlotGroup>();
            }
            return group;
        }


        /// <summary>
        /// Does nothing when no group is tracked, so the drag and drop handlers can call it
        /// unconditionally.
        /// </summary>
        private void RemoveShadowFromPreviousGroup(PlayerDragHandler player)
        {
            if (currentDragGroup != null)
            {
                shadow.gameObject.SetActive(false);
                currentDragGroup.RemoveChild(shadow);
                currentDragGroup.SetHighlightEnabled(false, player.PlayerType);
                currentDragGroup = null;
            }
        }

        private void UpdateChildGridPositions(PlayerSlotGroup parent)
        {
            foreach (var dragHandler in parent.childList)
            {
                UpdatePlayerDataGridPosition(dragHandler);
            }
        }

        private void UpdatePlayerDataGridPosition(IPlayerDragHandler dragHandler)
        {
            formationViewModel.UpdatePlayerPosition(dragHandler.GridPosition, dragHandler.PlayerId); 
        }

		private void AddPlayerToGroup(PlayerDragHandler player, PlayerSlotGroup group)
		{
			// The parent reference is set before the group receives the child.
			player.SetParentGroup(group);
			group.AddChild(player);
		}

		//-- UPDATE

		private void UpdatePlayerGroupRaycasts(bool isBlocking)
		{
			foreach (var handler in playerHandler)
			{
				handler.UpdateGroupRaycasts(isBlocking);
			}
		}

		//-- GETTER

        private PlayerTypes GetTypeByPosition(GridPoint position)
        {
            // An unmapped point logs a warning and yields NONE. FindGroupByType then returns the
            // first group typed NONE, or null.
            if (Constants.GridPointToPlayerType.ContainsKey(position))
            {
                return Constants.GridPointToPlayerType[position];
            }
            else
            {
                Debug.LogWarning("NO PLAYER TYPE FOUND FOR " + position);
                return PlayerTypes.NONE;
            }
        }

        private PlayerSlotGroup FindGroupByType(PlayerTypes type)
        {
            foreach (PlayerSlotGroup group in groupHandler)
            {
                if (group.groupType.Equals(type))
                {
                    return group;
                }
            }

            return null;
        }
	}
}
