/*
 * Shows a pooled tooltip for TooltipConfiguration.MessageKey for a set duration. The key is
 * recorded in TooltipModel first, so a second request for the same message is ignored while the
 * first is showing. After Duration the tooltip fades out, the key is removed, the object goes back
 * to the pool and the command is released.
 */
using UnityEngine;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands
{
    public class DisplayTooltipCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public TooltipConfiguration TooltipConfiguration { get; set; }

        [Inject]
        public IReminderUtil ReminderUtil { get; set; }

        [Inject]
        public IAssetPool AssetPool { get; set; }

        [Inject]
        public ITooltipModel TooltipModel { get; set; }

        public override void Execute()
        {
            if (TooltipModel.IsTooltipShown(TooltipConfiguration.MessageKey))
            {
                return;
            }

            // Retain keeps the command alive until the fade-out callback calls Release.
            Retain();

            TooltipModel.AddShownTooltip(TooltipConfiguration.MessageKey);

            var tooltipGameObject = AssetPool.GetFromPool("Tooltip/Tooltip");
            var tooltip = tooltipGameObject.GetComponent<Tooltip>();
            tooltip.UpdateText(TooltipConfiguration.MessageKey);

            UpdateTooltipPosition(tooltipGameObject);

            tooltip.FadeIn();

            ReminderUtil.SetReminder(TooltipConfiguration.Duration, (tickable) =>
            {
                tooltip.FadeOut(() =>
                {
                    TooltipModel.RemoveShownTooltip(TooltipConfiguration.MessageKey);

                    AssetPool.ReturnToPool(tooltipGameObject);

                    Release();
                });
            });
        }

        private void UpdateTooltipPosition(GameObject tooltipGameObject)
        {
            tooltipGameObject.transform.SetParent(TooltipConfiguration.Parent);
            // SetParent keeps the world scale by default, which changes the local scale under the
            // new parent; this line resets it to one.
            tooltipGameObject.transform.localScale = Vector3.one;

            var rectTransform = tooltipGameObject.transform as RectTransform;
            // Offset is measured in half-sizes of the tooltip. An offset of (1, -1) with a size of
            // 200 by 80 places it at (100, -40).
            rectTransform.localPosition = new Vector3(
                TooltipConfiguration.Offset.x * rectTransform.sizeDelta.x / 2.0f,
                TooltipConfiguration.Offset.y * rectTransform.sizeDelta.y / 2.0f,
                0
            );
        }
    }
}
