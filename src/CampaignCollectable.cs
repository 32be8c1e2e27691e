/*
 * Ties a scene object to the campaign objective it represents and reports that objective's
 * progress to the CampaignManager. Setup looks at each Collectable's condition and item type.
 * Depending on those, it subscribes to a death, scout-path or cinematic event, tags the object as
 * a shooting target, adds a trigger collider, or passes the data to CharConnector. Those hooks
 * later report completion, discovery or death for the object's own collectable. SetDataIfNeeded
 * has to run before any hook fires, because it is the only place where that collectable is
 * assigned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CampaignCollectable : MonoBehaviour {

    public CollectableCampaigneType myType;
    private Collectable myCollectable;
    public List<Collectable> myCollectables;
    private Collectable tmpCollectable;
    [HideInInspector]
    public CampaignManager cManager;
    private BoxCollider myCollider;
    [HideInInspector]
    public Vector3 startingPos = Vector3.zero;

    CharConnector charConn;

    /// <summary>
    /// Stores the manager and the objective list, renames the GameObject, then configures the
    /// object once for every collectable in the list. Each non-ShootAtMe item adds another
    /// BoxCollider, and myCollider ends up referencing the last one added.
    /// </summary>
    public void SetObjectiveDataIfNeeded(CampaignManager cTManager,string name,List<Collectable> myTCollectable)
    {       
        cManager = cTManager;
        this.gameObject.name = name;
        myCollectables = myTCollectable;
        for (int i = 0; i < myCollectables.Count; i++)
        {
            SetDataForOneCollectable(myCollectables[i]);        
        }
    }
   
    /// <summary>
    /// Configures the object's own collectable before the objective list. This own collectable is
    /// the one later reported on death, on path completion or when the object is found.
    /// </summary>
    public void SetDataIfNeeded(Collectable me, CampaignManager cTManager, string name, List<Collectable> myTCollectable)
    {
        myCollectable = me;
        SetDataForOneCollectable(myCollectable);
        SetObjectiveDataIfNeeded(cTManager, name, myTCollectable);      
    }
    
    private void SetDataForOneCollectable(Collectable oneCollectable)
    {

        switch(oneCollectable.MyCondition)
        {
            case CollectableCondition.none:

                break;
            case CollectableCondition.GiveAway:


                break;
            case CollectableCondition.KillMe:                              
                HealthAndDamage healthSys = gameObject.transform.GetComponent<HealthAndDamage>();
                tmpCollectable = oneCollectable;
                // The health component carries the collectable ID and passes it back through
                // onDied, where IJustDiedNotifyCampaign compares it with this object's own
                // collectable.
                healthSys.idOfCollectable = oneCollectable.ID;
                // Unsubscribing before subscribing keeps a single handler attached even if setup
                // runs again on the same object.
                healthSys.onDied -= IJustDiedNotifyCampaign;
                healthSys.onDied += IJustDiedNotifyCampaign;                    
                break;
            case CollectableCondition.TalkWithMeAndKillMe:

                break;
            case CollectableCondition.Talk:


                break;

            case CollectableCondition.ShootAtMe:
                // ShootAtMe objects are tagged as targets and remember their spawn position; the
                // item-type switch below then gives them no trigger collider.
                this.tag = "Target";
                startingPos = oneCollectable.PositionSpawn;
                break;

            case CollectableCondition.Finish:
                CameraMapScout c = gameObject.transform.GetComponentInChildren<CameraMapScout>();
                CinematicHelper ch = gameObject.transform.GetComponent<CinematicHelper>();
                // A CameraMapScout child takes precedence, and the CinematicHelper is hooked only
                // when no scout is found. Cms_onPathCompleted uses the same order when it
                // unsubscribes.
                if (c != null) { c.onPathCompleted -= Cms_onPathCompleted; c.onPathCompleted += Cms_onPathCompleted; }
                else if(ch!=null)
                { ch.onCinematicComplete -= Cms_onPathCompleted; ch.onCinematicComplete += Cms_onPathCompleted; }

                break;
        }





        switch (oneCollectable.TypeOfItem)
        {
            case CollectableItemType.hat:
            case CollectableItemType.body:
            case CollectableItemType.pants:
            case CollectableItemType.shield:
            case CollectableItemType.weapon:
            case CollectableItemType.belt:
            case CollectableItemType.ring:
            case CollectableItemType.boots:
            case CollectableItemType.collectabless:
            case CollectableItemType.model:
                if (oneCollectable.MyCondition != CollectableCondition.ShootAtMe)
                {
                    myCollider = this.gameObject.AddComponent<BoxCollider>();
                    // Layer 2 is Unity's built-in Ignore Raycast layer, so raycasts pass through
                    // this trigger while OnTriggerEnter still fires.
                    myCollider.gameObject.layer = 2;
                    myCollider.isTrigger = true;
                }
                
              
                break;
            case CollectableItemType.character:
            case CollectableItemType.PathCharacter:
                // Character collectables hand their data to the CharConnector on the same object
                // and get no collider.
                CharConnector cnn = this.gameObject.GetComponent<CharConnector>();
                cnn.SetCollectableFromAbove(oneCollectable);            
                break;
        }
    }

    /// <summary>
    /// Runs once per subscription: the handler removes itself, then reports the object's own
    /// collectable as completed. If no manager was assigned, it finds a CampaignManager in the
    /// scene.
    /// </summary>
    private void Cms_onPathCompleted()
    {
        if (cManager == null) { cManager = FindObjectOfType<CampaignManager>(); }
        CameraMapScout c = gameObject.transform.GetComponentInChildren<CameraMapScout>();
        CinematicHelper chp = gameObject.transform.GetComponent<CinematicHelper>();
        if (c != null) { c.onPathCompleted -= Cms_onPathCompleted; }
        else if (chp != null)
        { chp.onCinematicComplete -= Cms_onPathCompleted; }
        cManager.CollectableIsNowCompleted(myCollectable);
 
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only the shooter's contact counts, and only while the collider exists. Destroying and
        // nulling the collider means a discovery is reported just once.
        if (other.gameObject == Helpers.GetShooter() && myCollider!=null)
        {
            Object.DestroyObject(myCollider);
            myCollider = null;
            if (cManager == null){ cManager = FindObjectOfType<CampaignManager>();}
            cManager.FoundHiddenObject(this.gameObject, myCollectable);           
        }
    }
    /// <summary>
    /// Netoifkacija da neka karakter na ovom nivou je umro
    /// </summary>
    /// <param name="collectableID"></param>
    public void IJustDiedNotifyCampaign(int collectableID)
    {
      // Reacts only to a death that carries this object's own collectable ID. It removes the
      // object from the game manager, records where the object was, notifies the campaign, and
      // then destroys the object.
      if(myCollectable.ID == collectableID)
      {
          cManager.gManager.RemovePlayerSinglePlayer(this.gameObject);
          cManager.currentCollectablePosition = this.transform.position;
          cManager.TellManagerIDied(myCollectable);
          Object.Destroy(this.gameObject);
      }
    }

    /// <summary>
    /// Coroutine that destroys this object after destroyDelay seconds.
    /// </summary>
    IEnumerator DelayDestroy(float destroyDelay)
    {
        yield return new WaitForSeconds(destroyDelay);
        Object.Destroy(this.gameObject);
    }
    /// <summary>
    /// Reports the object as found through the same manager call as a trigger hit, but does not
    /// check or remove the collider.
    /// </summary>
    public void TurnOffObject()
    {
        Debug.LogError("Ugasi objekat");
        if (cManager == null) { cManager = FindObjectOfType<CampaignManager>(); }
        cManager.FoundHiddenObject(this.gameObject, myCollectable);
    }
}
