/*
 * Holds one set of per-game build and display settings: identifiers, keystore credentials, front
 * and back background textures with their paths, and particle and animation flags. Each property
 * reads and writes its own backing field directly, with no checks or side effects, so going
 * through the property or the field gives the same result.
 */
using System;
using UnityEngine;

    /// <summary>
    /// Marking the class Serializable with public fields lets Unity's serializer store these
    /// values. Properties are not serialized, so renaming a field changes the stored data, while
    /// renaming a property does not.
    /// </summary>
    [Serializable]
    public class GameTypes {

        public int id;

        public string name;
        public string bundleID;

        public string keystorePassword;

        public string keystoreAlias;



        /// <summary>
        /// The texture and its path are separate fields, and nothing here ties them together, so
        /// setting one leaves the other unchanged.
        /// </summary>
        public Texture2D backgroundBack;

        public string backgroundPathBack;



        public Texture2D backgroundFront;

        public string backgroundPathFront;
        public string particlePrefabPath;
        public bool useParticleInMain;

        public bool useAnimatedTexture;

        public string guiParticle;

        public bool useGuiParticle;
        /// <summary>
        /// mockupID has no property wrapper, so it can only be reached through this public field.
        /// </summary>
        public int mockupID;

        public int Id {
            get { return id; }
            set { id = value; }
        }

        public string Name {
            get { return name; }
            set { name = value; }
        }

        public string BundleID {
            get { return bundleID; }
            set { bundleID = value; }
        }

        public string KeystorePassword {
            get { return keystorePassword; }
            set { keystorePassword = value; }
        }

        public string KeystoreAlias {
            get { return keystoreAlias; }
            set { keystoreAlias = value; }
        }

        public Texture2D BackgroundBack {
            get { return backgroundBack; }
            set { backgroundBack = value; }
        }

        /// <summary>
        /// The property name orders its words differently from its field backgroundPathBack, but
        /// both refer to the same value.
        /// </summary>
        public string BackgroundBackPath {
            get { return backgroundPathBack; }
            set { backgroundPathBack = value; }
        }

        public Texture2D BackgroundFront {
            get { return backgroundFront; }
            set { backgroundFront = value; }
        }
        
        public string BackgroundPathFront {
            get { return backgroundPathFront; }
            set { backgroundPathFront = value; }
        }

        public string ParticlePrefabPath {
            get { return particlePrefabPath; }
            set { particlePrefabPath = value; }
        }
        public bool UseParticleInMain {
            get { return useParticleInMain; }
            set { useParticleInMain = value; }
        }

        public bool UseAnimatedTexture {
            get { return useAnimatedTexture; }
            set { useAnimatedTexture = value; }
        }

        public string GuiParticle {
            get { return guiParticle; }
            set { guiParticle = value; }
        }

        /// <summary>
        /// This flag and GuiParticle are independent fields, so the flag being true does not mean
        /// the string has been filled in.
        /// </summary>
        public bool UseGuiParticle {
            get { return useGuiParticle; }
            set { useGuiParticle = value; }
        }
    }
