/*
 * Builds the campaign as a list of Node records. Each node holds map and wave settings, its
 * starting guns, and CampaignObjectives whose Collectable entries describe characters, weapons,
 * models, dialog and GUI changes. Objectives and collectables are ordered by integer Predecessors,
 * where -1 means nothing to wait for, and each collectable carries the ObjectiveID of its owner.
 * The method also changes shared state: it clears the static gun lists in GunDefinition, registers
 * copies of a template character in Helpers.CharactersData, and sets
 * Helpers.DataCont.nodeIDCurrent. Guns are resolved by exact name through Helpers.DataCont, so gun
 * and character data must be loaded before the call.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Has no fields, so every call to GetInitializedData builds new Node, objective and collectable
/// objects instead of reusing earlier ones.
/// </summary>
public class DataCampaigns
{
    // Metoda za inicijalizaciju kvestova za quest 0 quest -1 sledeci node
    //-1 predecesor znaci da ne treba cekati prethodni quest u mom slucaju unutar clanova se odredjuje state koji je start state
    public List<Node> GetInitializedData()
    {
        // Nodes are appended in ID order starting at 0, so a node's ID is also its index in this
        // list; the unlock step at the end relies on that.
        List<Node> nodes = new List<Node>();

        // Both static gun lists are emptied first, so each call starts the gun registry from
        // nothing. The character list in Helpers.CharactersData is not cleared here, so each call
        // registers its characters again.
        GunDefinition.allMyGuns.Clear();
        GunDefinition.allGuns.Clear();

        // The first node is unlocked from the start. Its GameDuration of 4.1 also sets the length
        // of quest 0 below, which is why the node is built before its objectives.
        Node node = new Node
        {
            ID = 0,
            MapID = 0,
            Name = "Cemetary",
            PathIcon = "Campaign/quest_sign",
            Unlocked = true,
            Decription = "survive more then 3 minutes",
            GameDuration = 4.1f,
            DelayForNextVawe = 10,
            MaxWaveCount = 1,
            NumOfEnemiesPerMap = 1,
            NumOfEnemiesPerWave = 1,
        };


        // Objective list for the node being built; each later node block reassigns this variable
        // to a new list before filling it.
        List<CampaignObjectives> allQuests = new List<CampaignObjectives>();

        /////alll quests data
        {

            // Quest 0 lasts node.GameDuration - 0.02f, so 4.1 - 0.02 = 4.08, ending just before
            // the node's game time. It has no predecessor and no collectables.
            CampaignObjectives obj = new CampaignObjectives
            {
                ID = 0,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = -1,
                CampaignType = CampaigneType.surviveTime,
                QuestDuration = node.GameDuration - 0.02f,
            };
            allQuests.Add(obj);



            // Quest 1 is only configured here and is added to allQuests after its collectables are
            // attached. Its ID must be set now, because each collectable below copies it into
            // ObjectiveID.
            obj = new CampaignObjectives
            {
                ID = 1,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = -1,
                CampaignType = CampaigneType.killSpecificInTime,
                QuestDuration = 1f
            };
            // Collectable IDs come from this list's Count just before each Add, giving 0, 1, 2 in
            // insertion order. Each objective gets a fresh list, so numbering restarts at 0 per
            // objective.
            List<Collectable> allGreatItems = new List<Collectable>();


            allGreatItems = new List<Collectable>();






            // Copies the template character at index 6, so allCharacters must already hold at
            // least seven entries or the index read fails.
            CharacterData tempChar1 = new CharacterData(Helpers.CharactersData.allCharacters[6]);

            tempChar1.mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBasedCampaign;
            tempChar1.Vitality = 2;
            tempChar1.Name = "telohranitelj";
            // Load runs after behaviour, vitality and name are set and before the character is
            // registered, so the registered entry is built from these values.
            tempChar1.Load();
            // The returned ID is stored as text in IdOrOtherValueData of both bodyguard
            // collectables, so both spawn the same registered character.
            int idCharAdded = Helpers.CharactersData.AddCharacterAndGetID(tempChar1);


            // Reads the last element on the basis that AddCharacterAndGetID appends the new
            // character to the end of allCharacters. If it placed it elsewhere, the skin would go
            // on a different character.
            Helpers.CharactersData.allCharacters[Helpers.CharactersData.allCharacters.Count - 1].SkinName = "Campaign/Skins/Bodyguard";

            // tempChar1 now refers to the stored list entry, so the weapons set next go on the
            // character the game reads back.
            tempChar1 = Helpers.CharactersData.allCharacters[Helpers.CharactersData.allCharacters.Count - 1];

            // Guns are found by exact name and their ID is read straight from the result, so the
            // name must match a loaded gun.
            int[] ids = new int[] { Helpers.DataCont.GetGunFromName("65 Firearm_Glock_ColorA").ID };
            tempChar1.weapons = Helpers.DataCont.GetGunsForArray(ids);
            CharSaveGunsUnlocked(tempChar1.weapons);


            // First bodyguard, ID 0, with the KillMe condition, tied to quest 1 through
            // ObjectiveID.
            Collectable itemCol1 = new Collectable
            {
                ID = allGreatItems.Count,

                Name = "telohranitelj",
                IdOrOtherValueData = idCharAdded.ToString(),
                State = StateOFCampain.Await,
                TypeOfItem = CollectableItemType.character,
                MyCondition = CollectableCondition.KillMe,
                PositionSpawn = new Vector3(-57.59f, 1.39f, -72.05f),
                MyOrEnemy = true,
                ObjectiveID = obj.ID

            };

            allGreatItems.Add(itemCol1);
            // Second bodyguard, ID 1, uses the same character ID and is placed 3 units further
            // along z (-75.05 instead of -72.05).
            Collectable itemCol2 = new Collectable
            {
                ID = allGreatItems.Count,

                Name = "telohranitelj 2",
                IdOrOtherValueData = idCharAdded.ToString(),
                State = StateOFCampain.Await,
                TypeOfItem = CollectableItemType.character,
                MyCondition = CollectableCondition.KillMe,
                PositionSpawn = new Vector3(-57.59f, 1.39f, -75.05f),
                MyOrEnemy = true,
                ObjectiveID = obj.ID

            };

            allGreatItems.Add(itemCol2);



            // The Glock reward gets ID 2 and Predecessors = Count - 1 = 2 - 1 = 1, so it waits on
            // the second bodyguard. Its dialog runs before the gun is handed out. Info holds three
            // ';'-separated parts: text, true or false, and a resource path.
            Collectable itemCol3 = new Collectable
            {
                ID = allGreatItems.Count,

                Name = "Glock",
                IdOrOtherValueData = Helpers.DataCont.GetGunFromName("65 Firearm_Glock_ColorA").ID.ToString(),
                State = StateOFCampain.Await,
                TypeOfItem = CollectableItemType.weapon,
                MyCondition = CollectableCondition.GiveAway,
                WhenDialogTalk = WhenDialog.before,
                QuestType = QuestLogType.report,
                Predecessors= allGreatItems.Count-1,
                MyOrEnemy = true,
                Info= "ovaj glock ce dobro posluziti;false;Bonus/paukLayer1",
                ObjectiveID = obj.ID
            };

            allGreatItems.Add(itemCol3);
            // Attaching the item list before adding the objective puts quest 1 at index 1 of
            // allQuests with all three collectables in place.
            obj.AllGiftItems = allGreatItems;
            allQuests.Add(obj);

            //dodavanje noza na pocetku
            obj = new CampaignObjectives
            {
                ID = 2,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = -1,
                Decription = "stvori noz na pocetku",
                CampaignType = CampaigneType.none,
                QuestDuration = 0.15f,
            };

            // Quest 2 has no predecessor and one collectable, so its fresh list gives the knife ID
            // 0; with Predecessors -1 it does not wait on another item.
            allGreatItems = new List<Collectable>();
            itemCol1 = new Collectable
            {
                ID = allGreatItems.Count,
                State = StateOFCampain.Await,
                TypeOfItem = CollectableItemType.weapon,
                MyCondition = CollectableCondition.GiveAway,
                WhenDialogTalk = WhenDialog.after,
                QuestType = QuestLogType.report,
                Name = "Knife",
                IdOrOtherValueData = Helpers.DataCont.GetGunFromName("Knife").ID.ToString(),
                Predecessors =-1,
                MyOrEnemy = true,
                PositionSpawn = new Vector3(12.28f, -39.01f, -24.44f),
                Info = "ovaj Knife ce dobro posluziti;false;Bonus/paukLayer1",
                ObjectiveID = obj.ID
            };

            allGreatItems.Add(itemCol1);

           
            // The knife spawns at its PositionSpawn, and its dialog is set to run after it is
            // given.
            obj.AllGiftItems = allGreatItems;
            allQuests.Add(obj);

            //sacekaj  posle y vremena da bi se tekst ubistva obrisao
            obj = new CampaignObjectives
            {
                ID = 3,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = 1,
                Decription = "sacekaj malo posle ubistva pa pokreni sledeci quest",
                CampaignType = CampaigneType.timeDelay,
                QuestDuration = 0.15f
            };
         
            
            // Quest 3 waits on quest 1 (Predecessors = 1) and has no collectables; it is only a
            // 0.15 time delay.
            allQuests.Add(obj);




            //probaj misiju jedenja hrane
            obj = new CampaignObjectives
            {
                ID = 4,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = 3,
                Decription = "izmoren si od svega i moras nekako naci neku hranu ili neces preziveti",
                CampaignType = CampaigneType.healthLimit,
                KillsOverTime = 10,
                QuestDuration = 1f
            };
            // Quest 4 gets two collectables: ID 0 is a dialog with no predecessor and ID 1 is a
            // sandwich model that waits on it.
            allGreatItems = new List<Collectable>();
            itemCol1 = new Collectable
            {
                ID = allGreatItems.Count,
                Predecessors = -1,
                State = StateOFCampain.Await,
                TypeOfItem = CollectableItemType.none,
                MyCondition = CollectableCondition.Talk,
                WhenDialogTalk = WhenDialog.before,
                QuestType = QuestLogType.report,
                Name = "premoren si",
                MyOrEnemy = true,
                Info = "premoren si brzo nadji hranu;false;Bonus/paukLayer1",
                ObjectiveID = obj.ID

            };
            allGreatItems.Add(itemCol1);




            // Predecessors = Count - 1 = 1 - 1 = 0, which chains the model to the dialog above.
            // For a model, IdOrOtherValueData holds a resource path instead of a numeric ID. Here
            // the first part of Info is split by '|' and its flag is true.
            itemCol1 = new Collectable
            {
                ID = allGreatItems.Count,
                Predecessors =allGreatItems.Count-1,
                Name = "Safe dsadasadsa!",
                State = StateOFCampain.Await,
                TypeOfItem = CollectableItemType.model,
                MyCondition = CollectableCondition.GiveAway,
                IdOrOtherValueData = "Campaign/Models/sendvic",
                WhenDialogTalk = WhenDialog.after,
                QuestType = QuestLogType.report,
                MyOrEnemy = true,
                ObjectiveID = obj.ID,
                PositionSpawn = new Vector3(-33, 0.78f, -40.5f),
                Info = "odlicno spasio sam se da ne umrem od gladi|samo malo da se okrepim|i potrazicu u susednom selu|mozda cu naci neke odgovore;true;Bonus/paukLayer1"


            };
            allGreatItems.Add(itemCol1);

            obj.AllGiftItems = allGreatItems;
            // Quest 4 waits on quest 3, so the chain in node 0 is now 1 → 3 → 4.
            allQuests.Add(obj);



            // Quest 5 follows quest 4 and is a second healthLimit objective. Its TriggerModelType
            // is model and PrefabTriggerPath holds plain text rather than a gun ID.
            obj = new CampaignObjectives
            {
                ID = 5,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = 4,
                WhenDialogTalk = WhenDialog.none,
                CampaignType = CampaigneType.healthLimit,
                TriggerModelType = CollectableCampaigneType.model,
                PrefabTriggerPath = "sendvic kada pokupi povecaj health",
                QuestDuration = 3f,
                KillsOverTime = 1000,
                QuestType = QuestLogType.none
            };
            // Quest 5 holds one after-dialog with no predecessor, reusing the '|'-split text from
            // quest 4's model.
            allGreatItems = new List<Collectable>();
            itemCol1 = new Collectable
            {
                ID = allGreatItems.Count,
                Predecessors = -1,
                State = StateOFCampain.Await,
                TypeOfItem = CollectableItemType.none,
                MyCondition = CollectableCondition.Talk,
                WhenDialogTalk = WhenDialog.after,
                QuestType = QuestLogType.report,
                Name = "krajLevel1",
                MyOrEnemy = true,
                Info = "odlicno spasio sam se da ne umrem od gladi|samo malo da se okrepim| i potrazicu u susednom selu|mozda cu naci neke odgovore;true;Bonus/paukLayer1",
                ObjectiveID = obj.ID

            };
            allGreatItems.Add(itemCol1);
            obj.AllGiftItems = allGreatItems;

            allQuests.Add(obj);



            // Quest 6 ends the chain 1 → 3 → 4 → 5 → 6 with a 0.13 delay and no collectables.
            obj = new CampaignObjectives
            {
                ID = 6,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = 5,
                Decription = "sacekaj malo posle senvica pa zavrsi",
                CampaignType = CampaigneType.timeDelay,
                QuestDuration = 0.13f,
            };

            
            allQuests.Add(obj);






            //////////promeni gui da ubis
            obj = new CampaignObjectives
            {
                ID = 7,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = -1,
                Decription = "promeni gui",
                CampaignType = CampaigneType.none,
                QuestDuration = 0.12f
            };
            // Quest 7 has no predecessor. Its single collectable is a guiChange: Name lists two
            // button names separated by a comma, and IdOrOtherValueData holds the action text
            // "TurnOffSomething".
            allGreatItems = new List<Collectable>();
            itemCol1 = new Collectable
            {
                ID = allGreatItems.Count,
                Predecessors = -1,
                State = StateOFCampain.Await,
                TypeOfItem = CollectableItemType.none,
                MyCondition = CollectableCondition.Talk,
                WhenDialogTalk = WhenDialog.before,
                QuestType = QuestLogType.guiChange,
                IdOrOtherValueData = "TurnOffSomething",
                Name = "btnJump,btnMenu",
                MyOrEnemy = true,
                Info = string.Empty,
                ObjectiveID = obj.ID

            };
            allGreatItems.Add(itemCol1);
            obj.AllGiftItems = allGreatItems;

            allQuests.Add(obj);


            // ID and Predecessors come from allQuests.Count. Eight objectives (IDs 0–7) exist
            // here, so this becomes ID 8 waiting on 7. Adding or removing an objective above
            // shifts both values.
            obj = new CampaignObjectives
            {
                ID = allQuests.Count,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = allQuests.Count-1,
                Decription = "promeni gui",
                CampaignType = CampaigneType.timeDelay,
                QuestDuration = 0.51f
            };


            
            allQuests.Add(obj);
         

            // Same derivation one step later: Count is 9, giving ID 9 waiting on 8, so the chain
            // is 7 → 8 → 9.
            obj = new CampaignObjectives
            {
                ID = allQuests.Count,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = allQuests.Count-1,
                Decription = "Upali dugme jump",
                CampaignType = CampaigneType.timeDelay,
                QuestDuration = 0.11f
            };

             allGreatItems = new List<Collectable>();
            // This guiChange uses "TurnOnSomething" with only btnJump in Name, so it names one of
            // the two buttons listed by quest 7's collectable.
            itemCol1 = new Collectable
            {
                ID = allGreatItems.Count,
                Predecessors = -1,
                State = StateOFCampain.Await,
                TypeOfItem = CollectableItemType.none,
                MyCondition = CollectableCondition.Talk,
                WhenDialogTalk = WhenDialog.before,
                QuestType = QuestLogType.guiChange,
                IdOrOtherValueData = "TurnOnSomething",
                Name = "btnJump",
                MyOrEnemy = true,
                Info = "Dugme Jump sluzi da skocite; false; Bonus / paukLayer1",
                ObjectiveID = obj.ID

            };
            allGreatItems.Add(itemCol1);
            obj.AllGiftItems = allGreatItems;

            allQuests.Add(obj);

        }
        // Node 0 receives its ten objectives, IDs 0 to 9, only after all of them are built.
        node.AllQuests = allQuests;

        // Node 0 is added at index 0, matching its ID.
        nodes.Add(node);



        #region Node-1



        {
            // A new list keeps node 1's objectives apart from node 0's, which still hold the
            // earlier list.
            allQuests = new List<CampaignObjectives>();




            // Node 1 starts locked. Its ID and MapID are both 1, with 15 enemies over 3 waves of
            // 3, spaced 25 apart.
            node = new Node
            {
                ID = 1,
                MapID = 1,
                Name = "deserted village",
                PathIcon = "Campaign/quest_sign",
                Unlocked = false,
                Decription = "pronadji arsenal",
                GameDuration = 3,
                DelayForNextVawe = 25,
                MaxWaveCount = 3,
                NumOfEnemiesPerMap = 15,
                NumOfEnemiesPerWave = 3,

            };
            // IDs for the knife and the Glock. Two separate GetGunsForArray calls fill the node's
            // owned and available gun lists.
            int[] ids2 = new int[] { Helpers.DataCont.GetGunFromName("Knife").ID,
                                        Helpers.DataCont.GetGunFromName("65 Firearm_Glock_ColorA").ID};
            node.AllMyGuns = Helpers.DataCont.GetGunsForArray(ids2);
            node.AllAvailableGuns = Helpers.DataCont.GetGunsForArray(ids2);



            // gcl is another reference to node.AllMyGuns, not a copy, so adding the sniper here
            // puts it into the node's owned gun list.
            List<GunClass> gcl = node.AllMyGuns;
            gcl.Add(Helpers.DataCont.GetGunFromName("81 Mark_To_Kill"));
            CharSaveGunsUnlocked(gcl);



            // Quest 0 of node 1 is optional (Mandatory false). It is iCanDieNTimes with
            // KillsOverTime 3, matching the three deaths named in its dialog text, and lasts the
            // full GameDuration of 3.
            CampaignObjectives obj = new CampaignObjectives
            {
                ID = 0,
                State = StateOFCampain.Await,
                Mandatory = false,
                Predecessors = -1,
                CampaignType = CampaigneType.iCanDieNTimes,
                TriggerModelType = CollectableCampaigneType.none,// nebitano je
                KillsOverTime = 3,
                QuestDuration = node.GameDuration
            };

            // Three collectables follow: 0 is a before-dialog, 1 is the sniper placed at (0, 0.76,
            // 0) with no predecessor, and 2 is a dialog shown after.
            List<Collectable> allGreatItems = new List<Collectable>();
            Collectable itemCol1 = new Collectable
            {
                ID = allGreatItems.Count,
                Predecessors = -1,
                State = StateOFCampain.Await,
                TypeOfItem = CollectableItemType.none,
                MyCondition = CollectableCondition.Talk,
                WhenDialogTalk = WhenDialog.before,
                QuestType = QuestLogType.report,
                Name = "smes samo 3 puta umreti",
                MyOrEnemy = true,
                Info = "smes 3 puta umreti|cilj je da ubijes 10 bandita|srecno;true;Bonus/paukLayer1",
                ObjectiveID = obj.ID

            };
            allGreatItems.Add(itemCol1);

            // For a weapon, IdOrOtherValueData holds the gun's ID converted to text, looked up by
            // the same name used for the owned gun list.
            itemCol1 = new Collectable
            {
                ID = allGreatItems.Count,
                Predecessors = -1,
                Name = "stvori awp negde na mapi!",
                State = StateOFCampain.Await,
                TypeOfItem = CollectableItemType.weapon,
                MyCondition = CollectableCondition.GiveAway,
                IdOrOtherValueData = Helpers.DataCont.GetGunFromName("81 Mark_To_Kill").ID.ToString(),
                WhenDialogTalk = WhenDialog.none,
                QuestType = QuestLogType.none,
                PositionSpawn= new Vector3(0, 0.76f, 0),
                MyOrEnemy = true,
                ObjectiveID= obj.ID,
                Info = "ovaj sniper mi je bas trebao, dobro ce posluziti;false;Bonus/paukLayer1"
            };
            allGreatItems.Add(itemCol1);

            // Predecessors = Count - 1 = 2 - 1 = 1, so this after-dialog waits on the sniper
            // collectable.
            itemCol1 = new Collectable
            {
                ID = allGreatItems.Count,
                Predecessors = allGreatItems.Count-1,
                Name = "stvori awp negde na mapi!",
                State = StateOFCampain.Await,
                TypeOfItem = CollectableItemType.none,
                MyCondition = CollectableCondition.Talk,
                WhenDialogTalk = WhenDialog.after,
                QuestType = QuestLogType.report,
                MyOrEnemy = true,
                ObjectiveID = obj.ID,
                Info = "ovaj sniper mi je bas trebao, dobro ce posluziti;false;Bonus/paukLayer1"
            };
            allGreatItems.Add(itemCol1);
            obj.AllGiftItems = allGreatItems;
            allQuests.Add(obj);


            // Quest 1 is the mandatory kill goal: 10 kills within node.GameDuration, which is 3
            // here.
            obj = new CampaignObjectives
            {
                ID = 1,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = -1,
                CampaignType = CampaigneType.killInTime,
                KillsOverTime = 10,
                TriggerModelType = CollectableCampaigneType.none,// nebitano je
                QuestDuration = node.GameDuration,
            };
            allQuests.Add(obj);


            // Quest 2 waits on quest 1 and adds a 0.5 delay before the node ends.
            obj = new CampaignObjectives
            {
                ID = 2,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = 1,
                Decription = "sacekaj malo posle pa zavrsi",
                CampaignType = CampaigneType.timeDelay,
                QuestDuration = 0.5f
            };
           

            allQuests.Add(obj);



            // Node 1 gets its three objectives, IDs 0 to 2.
            node.AllQuests = allQuests;

            // Node 1 is added at index 1, matching its ID.
            nodes.Add(node);
        }
        #endregion


        #region Node-2
        {
            allQuests = new List<CampaignObjectives>();


            // Node 2 starts locked, with 50 enemies per map in 3 waves of 15, spaced 5 apart.
            node = new Node
            {
                ID = 2,
                MapID = 2,
                Name = "Abandoned town nesto",
                PathIcon = "Campaign/quest_sign",
                Unlocked = false,
                Decription = "Ostvari bar 6 ubistava sa AK47 i 7 sa snajperom",
                GameDuration = 3,
                DelayForNextVawe = 5,
                MaxWaveCount = 3,
                NumOfEnemiesPerMap = 50,
                NumOfEnemiesPerWave = 15,


            };

            // The List constructor copies the available guns, so both node lists are separate from
            // Helpers.DataCont.allGunsAvailable and from each other. The GunClass objects inside
            // are shared, since the copy is shallow.
            node.AllMyGuns = new List<GunClass>(Helpers.DataCont.allGunsAvailable);
            node.AllAvailableGuns = new List<GunClass>(Helpers.DataCont.allGunsAvailable);

            // The first of two independent objectives (both Predecessors -1), each a
            // killMoreWithSpecificWeapon with KillsOverTime 10. The weapon is given as its gun ID
            // converted to text in PrefabTriggerPath.
            CampaignObjectives obj = new CampaignObjectives
            {
                ID = 0,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = -1,
                CampaignType = CampaigneType.killMoreWithSpecificWeapon,
                
                KillsOverTime = 10,
                TriggerModelType = CollectableCampaigneType.weapon,
                PrefabTriggerPath = Helpers.DataCont.GetGunFromName("105 AK47Firearm_Okurok_ColorA").ID.ToString(),
                QuestDuration = 3f,

            };
            
            allQuests.Add(obj);

            // Second weapon objective, using the sniper's ID, so the two goals run side by side
            // rather than in sequence.
            obj = new CampaignObjectives
            {
                ID = 1,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = -1,
                CampaignType = CampaigneType.killMoreWithSpecificWeapon,

                KillsOverTime = 10,
                TriggerModelType = CollectableCampaigneType.weapon,
                PrefabTriggerPath = Helpers.DataCont.GetGunFromName("81 Mark_To_Kill").ID.ToString(),
                QuestDuration = 3f,
            };            
            allQuests.Add(obj);

          
            // Node 2 gets both weapon objectives.
            node.AllQuests = allQuests;

            // Node 2 is added at index 2, matching its ID.
            nodes.Add(node);
        }
        #endregion

        #region Node-3
        {
             allQuests = new List<CampaignObjectives>();

            // Node 3 uses MapID 3 and the same wave settings as node 2.
            node = new Node
            {
                ID = 3,
                MapID = 3,
                Name = "Garage nesto nesto",
                PathIcon = "Campaign/quest_sign",
                Unlocked = false,
                Decription = "Garaža je prepuna terorista u potrazi za gradskim ocima  koji se svojim automobilom pokušao sakriti u garažu bežeći od terorista...Teroristi žele i da miniraju celu garažu...Sprečiti teroriste u njihovoj nameri njihovom likvidacijom", 
                GameDuration = 3,
                DelayForNextVawe = 4,
                MaxWaveCount = 3,
                NumOfEnemiesPerMap = 50,
                NumOfEnemiesPerWave = 15,

            };

            // Same shallow copies of the available guns as in node 2.
            node.AllMyGuns = new List<GunClass>(Helpers.DataCont.allGunsAvailable);
            node.AllAvailableGuns = new List<GunClass>(Helpers.DataCont.allGunsAvailable);


            // Node 3 repeats node 2's two weapon objectives but marks both optional (Mandatory
            // false).
            CampaignObjectives obj = new CampaignObjectives
            {
                ID = 0,
                State = StateOFCampain.Await,
                Mandatory = false,
                
                Predecessors = -1,
                CampaignType = CampaigneType.killMoreWithSpecificWeapon,
                KillsOverTime = 10,
                TriggerModelType = CollectableCampaigneType.weapon,
                PrefabTriggerPath = Helpers.DataCont.GetGunFromName("105 AK47Firearm_Okurok_ColorA").ID.ToString(),
                QuestDuration = 3f,

            };
            
            allQuests.Add(obj);

            obj = new CampaignObjectives
            {
                ID = 1,
                State = StateOFCampain.Await,
                Mandatory = false,
               
                Predecessors = -1,
                CampaignType = CampaigneType.killMoreWithSpecificWeapon,
                KillsOverTime = 10,
                TriggerModelType = CollectableCampaigneType.weapon,
                PrefabTriggerPath = Helpers.DataCont.GetGunFromName("81 Mark_To_Kill").ID.ToString(),
                QuestDuration = 3f
            };            
            allQuests.Add(obj);

            // Quest 2 is mandatory and waits on quest 1; its only collectable is a character.
            obj = new CampaignObjectives
            {
                ID = 2,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = 1,
                CampaignType = CampaigneType.none,
                KillsOverTime = 10,
                TriggerModelType = CollectableCampaigneType.none,
                QuestDuration = 3,
            };

            List<Collectable> allGreatItems = new List<Collectable>();

            // Another copy of template character 6 is registered in the shared character list. The
            // returned ID is what the collectable stores.
            CharacterData tempChar2 = new CharacterData(Helpers.CharactersData.allCharacters[6]);
            int idCharAdded2 = Helpers.CharactersData.AddCharacterAndGetID(tempChar2);

            tempChar2.Name = "TheBigBoss";

            // Character collectable with ID 0 and condition GiveAway, spawned at the origin.
            Collectable itemCol2 = new Collectable
            {
                ID = allGreatItems.Count,
                Name = "TheBigBoss",
                State = StateOFCampain.Await,
                TypeOfItem = CollectableItemType.character,
                MyCondition = CollectableCondition.GiveAway,
                IdOrOtherValueData = idCharAdded2.ToString(),
                PositionSpawn = new Vector3(0, 0, 0),
                Info = "treba izbaciti ispis sa sllikom glavnog bota koji se nalazi u dvorcu arabia",
                MyOrEnemy = true,
                ObjectiveID = obj.ID

            };

            allGreatItems.Add(itemCol2);
            obj.AllGiftItems = allGreatItems;
            allQuests.Add(obj);


            // Node 3's three objectives are attached to the node currently held in node.
            node.AllQuests = allQuests;
        }
        #endregion

        #region Node-4
        {
            allQuests = new List<CampaignObjectives>();

            // Node 4's ID (4) and MapID (6) differ, so the map is not derived from the node ID. It
            // runs a single wave of 30 with no delay.
            node = new Node
            {
                ID = 4,
                MapID = 6,
                Name = "nesto nesto",
                PathIcon = "Campaign/quest_sign",
                Unlocked = false,
                Decription = "Poslednje uporište terorista...Lojalna garda čuva glavnog teroristu.Cela palata vrvi od terorista (njih 30).Treba uništiti terorističko uporište i jezgro i ubiti glavnog teroristu...", 
                GameDuration = 3,
                DelayForNextVawe = 0,
                MaxWaveCount = 1,
                NumOfEnemiesPerMap = 30,
                NumOfEnemiesPerWave = 30,

            };



            // Quest 0: 30 kills within 2, with no predecessor.
            CampaignObjectives obj = new CampaignObjectives
            {
                ID = 0,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = -1,
                CampaignType = CampaigneType.killInTime,
                KillsOverTime = 30,
                TriggerModelType = CollectableCampaigneType.none,// nebitano je
                QuestDuration = 2f
            };
            allQuests.Add(obj);

            

            // Quest 1 waits on quest 0, uses TriggerModelType modelQuest, and holds the two
            // character collectables below.
            obj = new CampaignObjectives
            {
                ID = 1,
                State = StateOFCampain.Await,
                Mandatory = true,
                Predecessors = 0,
                CampaignType = CampaigneType.none,
                KillsOverTime = 30,
                TriggerModelType = CollectableCampaigneType.modelQuest,
                QuestDuration = 3f
            };

             List<Collectable> allGreatItems = new List<Collectable>();


               

            // The boss is a further registered copy of template 6, armed with the Glock found by
            // name.
            CharacterData tempChar5 = new CharacterData(Helpers.CharactersData.allCharacters[6]);
            int idCharAdded5 = Helpers.CharactersData.AddCharacterAndGetID(tempChar5);

            int[] ids4 = new int[] { Helpers.DataCont.GetGunFromName("65 Firearm_Glock_ColorA").ID };
            tempChar5.weapons = Helpers.DataCont.GetGunsForArray(ids4);

            tempChar5.Name = "Boss";
            CharSaveGunsUnlocked(tempChar5.weapons);
            // Boss collectable, ID 0, with condition TalkWithMeAndKillMe.
            Collectable itemCol5 = new Collectable
            {
                ID = allGreatItems.Count,
                Name = "Boss",
                State = StateOFCampain.Await,
                TypeOfItem = CollectableItemType.character,
                MyCondition = CollectableCondition.TalkWithMeAndKillMe,
                IdOrOtherValueData = idCharAdded5.ToString(),
                PositionSpawn = new Vector3(0, 0, 0),
                MyOrEnemy = true,
                ObjectiveID = obj.ID
            };

            allGreatItems.Add(itemCol5);

            // A third registered copy of the template, used by the talk-only collectable that gets
            // ID 1.
            CharacterData tempChar6 = new CharacterData(Helpers.CharactersData.allCharacters[6]);
            int idCharAdded6 = Helpers.CharactersData.AddCharacterAndGetID(tempChar6);

            tempChar6.Name = "Gradonacelnik";

            // ID is Count = 1 here, placing this collectable after the boss in its objective's
            // list.
            Collectable itemCol4 = new Collectable
            {
                ID = allGreatItems.Count,
                Name = "Gradonacelnik",
                State = StateOFCampain.Await,
                TypeOfItem = CollectableItemType.character,
                MyCondition = CollectableCondition.Talk,
                IdOrOtherValueData = idCharAdded6.ToString(),
                PositionSpawn = new Vector3(0, 0, 0),
                Info = "bravo majstore zavrsio si kampanju",
                MyOrEnemy = true,
                ObjectiveID = obj.ID
            };

            allGreatItems.Add(itemCol4);

            // Both character collectables are attached before quest 1 is added.
            obj.AllGiftItems = allGreatItems;

            allQuests.Add(obj);



            // Node 4's two objectives are attached to the node currently held in node.
            node.AllQuests = allQuests;
        }
        #endregion

        // Sets the current node to 0 and then indexes nodes with it; this works because node 0 was
        // added first. Node 0 was already created unlocked, so the next line keeps the current
        // node open.
        Helpers.DataCont.nodeIDCurrent = 0;
        nodes[Helpers.DataCont.nodeIDCurrent].Unlocked = true;
        return nodes;
    }
    public void CharSaveGunsUnlocked(List<GunClass> weapons) {
    }

}
