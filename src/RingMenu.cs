/*
 * Drives a radial menu. Spawn shows it, and UpdateCursor turns a controller position into polar
 * cursor coordinates on the menu's single layer. Select triggers the item under the cursor and
 * hides the menu. Item actions are assigned by item type, and the centre label follows the
 * transport's play state.
 */
using System;
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor {
    public class RingMenu : IRingMenu {
        private readonly IRingMenuCoreBehaviour ringMenuCoreBehaviour_;
        private readonly IRingMenuLayer layer_;
        private Vector3 controllerStartPosition_;

        public RingMenu ( IRingMenuBehaviour ringMenuBehaviour, ITransportController transportController, IRingMenuLayerFactory layerFactory = null ) {
            ringMenuCoreBehaviour_ = ringMenuBehaviour.GetCore( );
            layerFactory = layerFactory ?? new RingMenuLayerFactory();
            layer_ = layerFactory.CreateRingMenuLayer(ringMenuBehaviour.GetLayer());
            layer_.SetActive( true );
            
            transportController.PlayStateChanged += OnPlayStateChanged;
        }
        
        public void AssignItemTriggerAction ( RingMenuItemType itemType, Action selectAction ) {
            layer_.AssignItemTriggerAction( itemType, selectAction );
        }

        public void Spawn ( Vector3 position ) {
            ringMenuCoreBehaviour_.Show(position);
        }
        
        public void Select ( ) {
            layer_.Select(  );
            ringMenuCoreBehaviour_.Hide( );
        }

        public void UpdateCursor ( Vector3 position ) {
            // The cursor stays put while the menu is hidden. The menu counts as visible until its
            // hide animation has finished.
            if ( ringMenuCoreBehaviour_.IsVisible() == false ) {
                return;
            }
            layer_.SetCursorPosition ( CalculateCursorPosition(position) );
        }

        private PolarCoordinates CalculateCursorPosition ( Vector3 position ) {
            var spawnRotation = ringMenuCoreBehaviour_.CameraSpawnRotation;
            
            // The controller's offset from the spawn point is flattened onto the plane facing the
            // camera's spawn-time rotation, so movement toward or away from the viewer is ignored.
            var rayCastPosition = position - ringMenuCoreBehaviour_.SpawnPosition;
            var alignedXyVector = Vector3.ProjectOnPlane(rayCastPosition, spawnRotation * Vector3.forward);
            
            var angle = ConvertVectorToAngle(spawnRotation * Vector3.forward, spawnRotation * Vector3.up, alignedXyVector);

            // Dividing by the menu's scale turns world distance into menu-local distance, which is
            // then capped at MaxRadius in the same units.
            var distanceFromCenter = alignedXyVector.magnitude / ringMenuCoreBehaviour_.Scale;
            var limitedDistanceFromCenter = LimitDistanceFromCenter(distanceFromCenter);
            return new PolarCoordinates(angle, limitedDistanceFromCenter);
        }

        private float LimitDistanceFromCenter(float proposedDistanceFromCenter) {
            var maxDistance = ringMenuCoreBehaviour_.MaxRadius / ringMenuCoreBehaviour_.Scale;
            return proposedDistanceFromCenter < maxDistance ? proposedDistanceFromCenter : maxDistance;
        }

        private static float ConvertVectorToAngle(Vector3 forwardDir, Vector3 upDir, Vector3 alignedXyVector) {
            // The angle is measured from the spawn-time up direction. A cursor straight up gives
            // plus or minus 180, plus 180, which wraps to 0. A cursor straight down gives 180.
            var angle = Vector3.SignedAngle(-upDir, alignedXyVector, -forwardDir) + 180;
            angle = Mathf.Repeat(angle, 360f); // Normalize to range 0-360
            return angle;
        }

        private void OnPlayStateChanged(TransportControlCmd transportCtrlCmd) {
            // Only a Play command shows "PAUSE". Every other command shows "PLAY".
            layer_.SetCenterItemLabel( transportCtrlCmd == TransportControlCmd.Play ? "PAUSE" : "PLAY");
        }
    }
}
