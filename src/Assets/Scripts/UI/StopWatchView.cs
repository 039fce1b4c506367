/*
 * Shows progress as a radial fill plus a needle. A full revolution is 100 percent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
	public class StopWatchView : MonoBehaviour
	{
		[SerializeField] private RectTransform  needleTransform;
		[SerializeField] private Image          radialProgressImage;

		public void UpdatePercentualProgress(float progressInPercentage)
		{
			try
			{
				radialProgressImage.fillAmount = (progressInPercentage / 100f);

				// 100 % is a full round
				var rotationDegree = progressInPercentage * 3.6f;
				rotationDegree *= -1;
				needleTransform.rotation = Quaternion.AngleAxis(rotationDegree, Vector3.forward);
			}
			catch (System.Exception e)
			{
				// Failures are logged as warnings instead of thrown, so a frame's update never
				// aborts the calling coroutine.
				Debug.LogWarning("StopWatchView::UpdatePercentualProgress wanted to throw an exception\n" + e.StackTrace);
			}
		}
	}
}
