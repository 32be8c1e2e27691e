using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GARTETO.Abilities
{
    /// <summary>
    /// Base of a character's special abilities. Every ability component of a character lists all
    /// of them in m_Abilities; the HUD wires one button per Usable ability to UseAbility and hands
    /// it the button so the cooldown can show on it.
    /// </summary>
    [System.Serializable]
    public class Ability : MonoBehaviour
    {
        /// <summary>
        /// All abilities of this character. When the prefab does not list them, the ability
        /// components on the same object are taken.
        /// </summary>
        public Ability[] m_Abilities = new Ability[0];

        /// <summary>
        /// Ready to be used; an ability clears it when it fires and AbilityOnCooldown sets it again.
        /// </summary>
        public bool Usable = true;

        /// <summary>
        /// Resources path of the button icon.
        /// </summary>
        public string sprite = string.Empty;

        public float cooldown = 5f;

        [HideInInspector]
        public Button CooldownButton;

        void Awake()
        {
            if (m_Abilities == null || m_Abilities.Length == 0)
            {
                // The plain base component is only the holder of the list and is not an ability.
                var found = new System.Collections.Generic.List<Ability>();
                foreach (Ability ability in GetComponents<Ability>())
                {
                    if (ability.GetType() != typeof(Ability))
                    {
                        found.Add(ability);
                    }
                }
                m_Abilities = found.ToArray();
            }
        }

        public virtual void UseAbility()
        {
        }

        public virtual void StopAbility()
        {
        }

        /// <summary>
        /// Plays a sound effect of the ability through the camera's effect player, for the local
        /// player only.
        /// </summary>
        public void PlayAbilitySound(string clipName)
        {
            if (gameObject != Helpers.GetShooter())
            {
                return;
            }
            Camera mainCamera = Helpers.GetMainCamera();
            if (mainCamera == null)
            {
                return;
            }
            CameraAudio cameraAudio = mainCamera.GetComponent<CameraAudio>();
            if (cameraAudio != null)
            {
                cameraAudio.PlayEffect(clipName);
            }
        }

        /// <summary>
        /// Started by name when the ability fires: its button is locked for the cooldown, then the
        /// ability is usable again.
        /// </summary>
        protected IEnumerator AbilityOnCooldown()
        {
            if (CooldownButton != null)
            {
                CooldownButton.interactable = false;
            }
            yield return new WaitForSeconds(cooldown);
            Usable = true;
            if (CooldownButton != null)
            {
                CooldownButton.interactable = true;
            }
        }
    }
}
