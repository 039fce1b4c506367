/*
 * Shows a player's tackling style as a filled, coloured bar. Setup only stores the style; Render
 * then maps Soft, Normal and High to the lowFill, medFill and highFill amounts set in the
 * Inspector and to yellow, orange and red.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.UI
{
    public class TacklingStyleElement : AbstractTeamPlayerDisplayElement
    {
        [SerializeField]
        private Image tacklingBar;
        
        /// <summary>
        /// The fill fractions feed Image.fillAmount, and the Range attribute keeps them within 0–1
        /// in the Inspector.
        /// </summary>
        [Range(0f, 1f)]
        [SerializeField]
        private float lowFill;
        
        [Range(0f, 1f)]
        [SerializeField]
        private float medFill;
        
        [Range(0f, 1f)]
        [SerializeField]
        private float highFill;
        
        /// <summary>
        /// Holds the enum's default value (0) until Setup runs.
        /// </summary>
        private MatchTacklingStyle _tacklingStyle;

        public override TeamPlayerElementType Type
        {
            get
            {
                return TeamPlayerElementType.tacklingStyle;
            }
        }
        
        public void Setup(MatchTacklingStyle tacklingStyle)
        {
            _tacklingStyle = tacklingStyle;
        }

        public override void Render()
        {
            // Any other style value leaves the bar's fill and colour as they were from the
            // previous render or the prefab.
            switch (_tacklingStyle)
            {
                case MatchTacklingStyle.Soft:
                    tacklingBar.fillAmount =  lowFill;
                    tacklingBar.color = Colors.BULLET_YELLOW;
                    break;

                case MatchTacklingStyle.Normal:
                    tacklingBar.fillAmount =  medFill;
                    tacklingBar.color = Colors.BULLET_ORANGE;
                    break;

                case MatchTacklingStyle.High:
                    tacklingBar.fillAmount =  highFill;
                    tacklingBar.color = Colors.BULLET_RED;
                    break;
            }
        }

    }
}
