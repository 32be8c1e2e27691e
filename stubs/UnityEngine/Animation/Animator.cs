// Stand-in for UnityEngine's Animator (Mecanim) (Unity engine replacement): Animator, RuntimeAnimatorController,
// AnimatorStateInfo, AnimatorClipInfo, AvatarIKGoal, AvatarTarget, MatchTargetWeightMask. Nothing moves. Parameters
// keep real values (by name hash, so the string and hash forms meet); layer weights, speed and IK/look-at targets are
// held. With no state machine to run, the current state of a layer is a blank default (IsName false, length 0) and
// there is never a transition. On a placeholder object (missing art) the controller is a blank one with no clips.
// A parameter set to a value that starts a state named in placeholders.txt fires that state's events (AnimationEvents);
// a state named NAME=VALUE&NAME=VALUE starts when one of them is set while the others hold.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }
    public enum AvatarTarget { Root = 0, LeftHand = 4 }

    public class RuntimeAnimatorController : Object
    {
        protected RuntimeAnimatorController() { }
        public AnimationClip[] animationClips { get { return new AnimationClip[0]; } }
    }

    public struct MatchTargetWeightMask
    {
        public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight)
        {
            this.positionXYZWeight = positionXYZWeight;
            this.rotationWeight = rotationWeight;
        }
        public Vector3 positionXYZWeight;
        public float rotationWeight;
    }

    /// <summary>A layer's state. With no state machine running here it is always the blank default state.</summary>
    public struct AnimatorStateInfo
    {
        public float length { get { return 0f; } }
        public bool IsName(string name) { return false; }
    }

    public struct AnimatorClipInfo { }

    public class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController controller;
        [SerializeField] float speedValue = 1f;

        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        readonly Dictionary<int, int> ints = new Dictionary<int, int>();
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<int, float> floatVelocities = new Dictionary<int, float>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        readonly Dictionary<AvatarIKGoal, float> ikPositionWeights = new Dictionary<AvatarIKGoal, float>();
        readonly Dictionary<AvatarIKGoal, float> ikRotationWeights = new Dictionary<AvatarIKGoal, float>();
        readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        readonly Dictionary<AvatarIKGoal, Quaternion> ikRotations = new Dictionary<AvatarIKGoal, Quaternion>();
        float lookAtWeight;
        Vector3 lookAtPosition;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get
            {
                if (!controller && gameObject != null && gameObject.isPlaceholder)
                    controller = (RuntimeAnimatorController)Activator.CreateInstance(typeof(RuntimeAnimatorController), true);
                return controller;
            }
            set { controller = value; }
        }

        public float speed { get { return speedValue; } set { speedValue = value; } }

        // ---- parameters ----
        public void SetBool(string name, bool value) { bools[StringToHash(name)] = value; StandIn.AnimationEvents.Started(this, name + "=" + (value ? "true" : "false")); }
        public bool GetBool(string name) { return bools.TryGetValue(StringToHash(name), out var v) && v; }
        public void SetInteger(string name, int value) { ints[StringToHash(name)] = value; StandIn.AnimationEvents.Started(this, name + "=" + value.ToString(CultureInfo.InvariantCulture)); }
        public int GetInteger(string name) { return ints.TryGetValue(StringToHash(name), out var v) ? v : 0; }
        public void SetFloat(string name, float value) { floats[StringToHash(name)] = value; StandIn.AnimationEvents.Started(this, name + "=" + value.ToString(CultureInfo.InvariantCulture)); }

        /// <summary>Moves the parameter toward the value, damped over dampTime seconds (a smooth damp, as Unity's damper).</summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            int id = StringToHash(name);
            float current = floats.TryGetValue(id, out var c) ? c : 0f;
            float velocity = floatVelocities.TryGetValue(id, out var v) ? v : 0f;
            floats[id] = dampTime > 0f ? Mathf.SmoothDamp(current, value, ref velocity, dampTime, Mathf.Infinity, deltaTime) : value;
            floatVelocities[id] = dampTime > 0f ? velocity : 0f;
        }
        public float GetFloat(string name) { return floats.TryGetValue(StringToHash(name), out var v) ? v : 0f; }

        /// <summary>Whether the parameter holds the value, "NAME=VALUE" as a state of placeholders.txt names it.</summary>
        internal bool Holds(string condition)
        {
            var nameAndValue = condition.Split('=');
            int id = StringToHash(nameAndValue[0]);
            string value = ints.TryGetValue(id, out var i) ? i.ToString(CultureInfo.InvariantCulture)
                : floats.TryGetValue(id, out var f) ? f.ToString(CultureInfo.InvariantCulture)
                : bools.TryGetValue(id, out var b) ? (b ? "true" : "false") : null;
            return value == nameAndValue[1];
        }

        // ---- layers and states ----
        public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
        public bool IsInTransition(int layerIndex) { return false; }

        /// <summary>Nothing is animated, so no body part is moved toward the target.</summary>
        public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime, float targetNormalizedTime) { }

        // ---- IK (held; applied by nothing) ----
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikPositionWeights[goal] = value; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ikRotationWeights[goal] = value; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPositions[goal] = goalPosition; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ikRotations[goal] = goalRotation; }
        public void SetLookAtWeight(float weight) { lookAtWeight = weight; }
        public void SetLookAtPosition(Vector3 lookAtPosition) { this.lookAtPosition = lookAtPosition; }

        /// <summary>A stable hash of the name (CRC-32 of its UTF-8 bytes).</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }
    }
}
