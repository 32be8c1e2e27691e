/*
 * Lets a character grab and then throw objects tagged MovableObject. The first use casts a ray
 * from the current camera through the aim spot. If it hits a movable object that nobody holds, the
 * object is stored in the MovableObject property, whose setter parents it to the holder. The next
 * use, or stopping the ability, fires the held object, clears the slot and starts the cooldown.
 * Start must run first so that _gManager and the MOParent anchor are set before any raycast.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GARTETO.Abilities
{
    [System.Serializable]
    public class AbilityTelekinesis : Ability
    {
        private CharConnector _character;
        private GameManager _gManager;
        public GameObject MOParent;
        public string NameOfAbility = "Telekinesis";

        private MovableObject _movableObject;

        public AbilityTelekinesis()
        {
            sprite = "Spells/tele";
        }

        /// <summary>
        /// Assigning a non-null object runs parenting setup. Multiplayer keys it by this
        /// NetworkView's viewID and single-player by this transform's name. Assigning null only
        /// clears the field.
        /// </summary>
        public MovableObject MovableObject
        {
            get { return _movableObject; }
            set
            {
                _movableObject = value;

                if (_movableObject)
                {
                    if (!Constants.IS_SINGLE_PLAYER)
                        _movableObject.SetupParenting(GetComponent<NetworkView>().viewID.ToString());
                    else
                        _movableObject.SetupParentingSingle(transform.name);
                }
            }
        }

        static Dictionary<string, int> tw = null;


        void Start()
        {
            _gManager = FindObjectOfType<GameManager>();
            _character = this.GetComponent<CharConnector>();
            // Only the local shooter with a TPS camera looks two parents above the camera for
            // MOParent; every other case looks one parent up.
            if (gameObject == Helpers.GetShooter())
            {
                if(Constants.TPS_CAMERA){
                    MOParent = _character.cameraTPS.transform.parent.parent.FindChild("MOParent").gameObject; 
                }else{
                    MOParent = _character.cameraTPS.transform.parent.FindChild("MOParent").gameObject;
                }
                
            }
            else
            {
                MOParent = _character.cameraTPS.transform.parent.FindChild("MOParent").gameObject;
            }
        }

        public override void UseAbility()
        {
            // Usable is set to false by ShootMovableObject right after a throw, so further uses
            // return here until something sets it back.
            if (!Usable) return;
            // The same input toggles: it throws if something is held and tries to grab otherwise.
            if(MovableObject){
                ShootMovableObject();
            }else{
                RaycastShootAbility();
            }
        }

        public override void StopAbility()
        {
            // Does nothing when no object is held, because ShootMovableObject checks first.
            ShootMovableObject();
        }

        /// <summary>
        /// Unlike Start, this skips the shooter check and picks the depth from Constants.TPS_CAMERA
        /// alone.
        /// </summary>
        public GameObject GetMOParent(){
            _character = this.GetComponent<CharConnector>();
            if(Constants.TPS_CAMERA){
                MOParent = _character.cameraTPS.transform.parent.parent.FindChild("MOParent").gameObject; 
            }else{
                MOParent = _character.cameraTPS.transform.parent.FindChild("MOParent").gameObject;
            }
            return MOParent;
        }

        public void ShootMovableObject(){
            if (MovableObject)
            {
                PlayAbilitySound("ObjectPush");
                // SetupFire runs while the object is still held; clearing the property afterwards
                // does not trigger parenting setup again.
                MovableObject.SetupFire();
                MovableObject = null;
                Usable = false;
                StartCoroutine("AbilityOnCooldown");
            }
        }

        public void RaycastShootAbility()
        {
            // ~4 sets every bit except bit 2, so the ray hits every layer but the one whose mask
            // value is 4.
            int ignoreMask = 4;
            ignoreMask = ~ignoreMask;

            RaycastHit hit;
            // The ray uses the GameManager character's current camera, not this component's
            // _character.
            var cameraTPS = _gManager.character.currentCamera;
            var spot = cameraTPS.ScreenPointToRay(_gManager.GetSpotByAccuracy());

            // Hits farther than 20 units are ignored.
            if (Physics.Raycast(spot, out hit, 20.0f, ignoreMask))
            {
                switch (hit.transform.tag)
                {
                    case "MovableObject":
                        if (!MovableObject)
                        {
                            // The pick sound plays on any MovableObject hit while empty-handed,
                            // even when the grab below is skipped.
                            PlayAbilitySound("ObjectPick");
                            var movableObject = hit.transform.GetComponent<MovableObject>();

                            // Objects already held elsewhere are left alone.
                            if (!movableObject.PickedUp)
                                MovableObject = movableObject;
                        }
                        break;

                    default:
                        break;
                }
            }

        }

      

    }

}
