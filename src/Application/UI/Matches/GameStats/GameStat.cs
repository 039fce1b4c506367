/*
 * Shows one match statistic as home and away counts, each with a bar. Setup sets the title and the
 * starting counts. UpdateStats(int, int) writes the labels and sizes the bars relative to the
 * larger side. Subclasses override UpdateStats(GameEvent): they call the base to reset the
 * counters on tick 1, count with IncrementCounters, and push the counters or derived values
 * through the integer overload.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
    using Game;
    using TMPro;

    public class GameStat : MonoBehaviour
    {
        public TextMeshProUGUI titleLabel;
        public TextMeshProUGUI homeCount;
        public TextMeshProUGUI awayCount;

        public Image homeBar;
        public Image awayBar;

        protected int _homeCounter;
        protected int _awayCounter;

        public void OnValidate()
        {
        }

        public virtual void Setup(string stat)
        {
            Setup(stat, 0, 0);
        }

        public void Setup(string stat, int home, int away)
        {
            _homeCounter = home;
            _awayCounter = away;
            titleLabel.text = stat;
            UpdateStats(home, away, false);
        }

        public void UpdateStats(int home, int away, bool animate = false)
        {
            // Stops earlier bar tweens so quick successive updates don't fight each other.
            DOTween.Kill(homeBar, false);
            DOTween.Kill(awayBar, false);

            homeCount.text = home.ToString();
            awayCount.text = away.ToString();

            // The larger side always gets a full bar and the smaller side its ratio. For example,
            // home 3 and away 6 give 0.5 and 1, equal positive values give 1 and 1, and both zero
            // give 0 and 0.
            var homeFill = home <= away ? (away <= 0 ? 0 : (float)home / away) : 1;
            var awayFill = away <= home ? (home <= 0 ? 0 : (float)away / home) : 1;

            if (animate)
            {
                homeBar.DOFillAmount(homeFill, 0.25f);
                awayBar.DOFillAmount(awayFill, 0.25f);
            }
            else
            {
                homeBar.fillAmount = homeFill;
                awayBar.fillAmount = awayFill;
            }
        }

        public virtual void UpdateStats(GameEvent gameEvent)
        {

            // Events from tick 1 clear both counters, so counting starts again from zero whenever
            // the first tick is seen again.
            if (gameEvent.TickId == 1)
            {
                _homeCounter = 0;
                _awayCounter = 0;
            }
        }

        protected void IncrementCounters(bool isHomeTeam)
        {
            if (isHomeTeam)
            {
                _homeCounter++;
            }
            else
            {
                _awayCounter++;
            }
        }

    }
}
