/*
 * ScrollRect with empty drag handlers, so pointer drags no longer move the content; scroll-wheel
 * input is left to the base class.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TorlaNor.Core;

namespace TorlaNor
{
    public class ScrollRectWithoutClickDrag : ScrollRect
    {
        public override void OnBeginDrag(PointerEventData eventData)
        {

        }

        public override void OnDrag(PointerEventData eventData)
        {

        }

        public override void OnEndDrag(PointerEventData eventData)
        {

        }
    }
}
