/*
 * Fits the four wall colliders inherited from BoundsAI to the edges of a camera's view at startup,
 * and exposes the edge points it computed through tankSidePos. Indices follow the order top 0,
 * right 1, bottom 2, left 3, both in the array and in _Sides.
 */
using DRAVOLIN;
using UnityEngine;
using evleren;

namespace WelteRo
{
    public class FishingTank : BoundsAI
    {
        public Camera _cam;
        private Vector3[] _tankSide = new Vector3[4];
        public Vector3[] tankSidePos
        {
            get { return _tankSide; }
        }

        /// <summary>
        /// Base setup runs first, and then the walls are placed using _cam, which must be assigned.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            UpdateSidePos(_cam);
        }

        private void UpdateSidePos(Camera camGame)
        {
            var camRect = camGame.pixelRect;

            var left = camRect.xMin;
            var bottom = camRect.yMin;
            var right = camRect.xMax;
            var top = camRect.yMax;
            
            // Edge midpoints use half of the far edge, e.g. a 1920x1080 rect at the origin gives
            // left (0, 540) and top (960, 1080).
            var leftPos = evleren.ToolsUseful.GetWorldPos(new Vector2(left, top/2), camGame);
            var rightPos = evleren.ToolsUseful.GetWorldPos(new Vector2(right, top/2), camGame);
            var topPos = evleren.ToolsUseful.GetWorldPos(new Vector2(right/2, top), camGame);
            var bottomPos = evleren.ToolsUseful.GetWorldPos(new Vector2(right/2, bottom), camGame);

            _tankSide[2] = bottomPos;
            _tankSide[3] = leftPos;
            _tankSide[1] = rightPos;
            _tankSide[0] = topPos;

            var collider = _Sides[2].GetComponent<BoxCollider>();
            // Each wall is pushed outward by half its collider size, so its inner face lies on the
            // view edge instead of straddling it.
            bottomPos.y -= collider.size.y/2;
            collider.transform.position = bottomPos;

            collider = _Sides[3].GetComponent<BoxCollider>();
            leftPos.x -= collider.size.x / 2;
            collider.transform.position = leftPos;

            collider = _Sides[1].GetComponent<BoxCollider>();
            rightPos.x += collider.size.x / 2;
            collider.transform.position = rightPos;

            collider = _Sides[0].GetComponent<BoxCollider>();
            topPos.y += collider.size.y / 2;
            collider.transform.position = topPos;
        }

        /// <summary>
        /// Lets the walls be refitted from the component's context menu, e.g. after the camera rect
        /// changes.
        /// </summary>
        [ContextMenu("现在执行")]
        void UpdateSidePosEditor()
        {
            UpdateSidePos(_cam);
        }
    }

}
