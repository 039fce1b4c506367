using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EmptyGraphic : Graphic 
{

	protected override void OnFillVBO (List<UIVertex> vbo) {
        //stub method, to emulate empty graphic
    }
}
