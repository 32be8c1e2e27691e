using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class GameManager : MonoBehaviour
{
    #region Campaign

    /// <summary>
    /// Called by HealthAndDamage.Die in campaign mode with the dead character's id; the campaign
    /// kill objectives (CampaignManager.EnemyKilled) listen on OnSomethingDied.
    /// </summary>
    public void SomethingDied(int id, bool byPlayer)
    {
        if (OnSomethingDied != null)
            OnSomethingDied(id, byPlayer);
    }

    /// <summary>
    /// Campaign "guiChange" items call this by name with a comma separated list of HUD element
    /// names, for example "btnJump,btnMenu".
    /// </summary>
    public void TurnOffSomething(string hudElements)
    {
        SetHudElementsActive(hudElements, false);
    }

    /// <summary>
    /// Counterpart of TurnOffSomething: shows the named HUD elements again.
    /// </summary>
    public void TurnOnSomething(string hudElements)
    {
        SetHudElementsActive(hudElements, true);
    }

    private void SetHudElementsActive(string hudElements, bool active)
    {
        foreach (string elementName in hudElements.Split(','))
        {
            Transform element = pnlHud.Find(elementName.Trim());
            if (element != null)
                element.gameObject.SetActive(active);
        }
    }

    #endregion

    #region Weapons

    /// <summary>
    /// Only the Scroller weapon selection needs setting up: its item container and snap are found
    /// (the ScrollRectSnap sits on the container's parent, as with the other coverflows) and filled
    /// with the active guns. Bars mode uses the quick bar slots, which are set up in Init.
    /// </summary>
    private void SetupWeaponSelectionGUI()
    {
        if (Helpers.DataCont.weaponSelectionGUI != WeaponSelection.Scroller)
            return;

        Transform scroller = pnlHud.Find("pnlWeaponSelection/Scroller");
        scrollerWeaponsParent = scroller.Find("Content");
        scrollerWeaponsSnap = scroller.GetComponent<ScrollRectSnap>();
        weaponContainer = scrollerWeaponsParent.GetComponent<RectTransform>();
        parentRectWeaponContainer = scroller.GetComponent<RectTransform>();
        // A zero size makes the first FitWeaponsToParent fit the container to its parent.
        initialSize = Vector2.zero;

        SetScrollerGunSelection();
    }

    /// <summary>
    /// Runs once the random starting weapon is chosen: the quick bar slots show the current icon,
    /// level and boost of their guns.
    /// </summary>
    public void PopulateGunInformationForFirstTime()
    {
        RefreshQuickBarSlots();
    }

    /// <summary>
    /// A random unlocked gun that can still level up, or null when every gun is at its top level.
    /// </summary>
    private GunClass GetAvailableRandomWeaponForExp()
    {
        List<GunClass> candidates = GunDefinition.AllActivateGuns()
            .Where(g => g.GunLevel < g.gunLevels.Count - 1).ToList();
        if (candidates.Count == 0)
            return null;
        return candidates[Random.Range(0, candidates.Count)];
    }

    /// <summary>
    /// The single blood effect made in Initialize is moved to the hit point and replayed.
    /// </summary>
    private void ShowBlood(Vector3 point)
    {
        bloodSplatter.transform.position = point;
        bloodSplatter.SetActive(true);
        foreach (ParticleSystem ps in bloodSplatter.GetComponentsInChildren<ParticleSystem>())
        {
            ps.Play();
        }
    }

    #endregion

    #region Coins and egg hunt labels

    private void TurnOffAllCoinsLabels()
    {
        for (int i = 0; i < allCoinsFromGame.Count; i++)
        {
            if (allCoinsFromGame[i] != null)
                allCoinsFromGame[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows how many collectables (eggs) are collected out of the total, e.g. "3/10".
    /// </summary>
    public void UpdateEggLabelHelper(int collected, int total)
    {
        if (txtGameTracker == null)
        {
            Transform label = pnlHud.Find("txtGameTracker");
            if (label == null)
                return;
            txtGameTracker = label.GetComponent<TextMeshProUGUI>();
        }
        txtGameTracker.gameObject.SetActive(true);
        txtGameTracker.text = collected + "/" + total;
    }

    #endregion

    #region Hide and seek

    /// <summary>
    /// The HnS radar is the player radar; it is hidden at the start of a round and shown in the last
    /// 30 seconds (HnSEggUpdate).
    /// </summary>
    private void DisableHnSRadar()
    {
        radarEnabled = false;
        GetHnSRadarObject().SetActive(false);
    }

    private void EnableHnSRadar()
    {
        radarEnabled = true;
        GetHnSRadarObject().SetActive(true);
    }

    private GameObject GetHnSRadarObject()
    {
        return myRadar != null ? myRadar.gameObject : radarMain.gameObject;
    }

    /// <summary>
    /// A lone server waits until another player is in before it sets up the HnS or egg hunt round,
    /// with the same 3 s delay as when players are already there.
    /// </summary>
    private void StartWaitingForPlayers()
    {
        StopCoroutine("WaitForPlayers");
        StartCoroutine("WaitForPlayers");
    }

    private IEnumerator WaitForPlayers()
    {
        lblCountdownText.gameObject.SetActive(true);
        lblCountdownText.text = "Waiting for players...";
        while (allPlayers.Count < 2)
        {
            yield return new WaitForSeconds(1f);
            RefreshPlayers();
        }
        lblCountdownText.gameObject.SetActive(false);
        Invoke("ServerSetUpGameHNSEgg", 3f);
    }

    /// <summary>
    /// The local player became the seeker: it cannot move for 10 s (as an AI seeker), with the
    /// seconds left shown on lblCountdownText. MenuOptionsHide keeps control off while inCountDown.
    /// </summary>
    public void SeekerStartCountdown()
    {
        IsSeeker = true;
        StopCoroutine("SeekerCountdown");
        StartCoroutine("SeekerCountdown");
    }

    private IEnumerator SeekerCountdown()
    {
        inCountDown = true;
        character.PlayerMotor.canControl = false;
        lblCountdownText.gameObject.SetActive(true);
        for (int secondsLeft = 10; secondsLeft > 0; secondsLeft--)
        {
            lblCountdownText.text = secondsLeft.ToString();
            yield return new WaitForSeconds(1f);
        }
        lblCountdownText.gameObject.SetActive(false);
        inCountDown = false;
        if (!Constants.PAUSED)
            character.PlayerMotor.canControl = true;
    }

    /// <summary>
    /// A tap on the screen (CameraControl) tags the hider under it: only a seeker (team 1) that is
    /// free to move can tag, and only within 50 units, the HnS sight range.
    /// </summary>
    public void ShootHnS(Vector2 screenPosition)
    {
        if (shooter == null || !Constants.CAN_SHOOT || inCountDown || IsGameFinished)
            return;
        HealthAndDamage me = shooter.GetComponent<HealthAndDamage>();
        if (me.myTeam != 1 || me.destroyed)
            return;

        Camera cam = Constants.TPS_CAMERA ? character.cameraTPS : Helpers.GetMainCamera();
        int layerMask = ~(Physics.IgnoreRaycastLayer | (1 << LayerMask.NameToLayer("Hero")));
        RaycastHit hit;
        if (!Physics.Raycast(cam.ScreenPointToRay(screenPosition), out hit, 50f, layerMask))
            return;
        if (hit.transform.tag != "Player" && hit.transform.tag != "TemeColider")
            return;

        HealthAndDamage target = hit.transform.root.GetComponent<HealthAndDamage>();
        if (target == null || target.gameObject == shooter || target.myTeam == me.myTeam || target.destroyed)
            return;
        // JustHitedHnS finds the attacker by name in the player database.
        target.myAttacker = shooter.name;
        target.JustHitedHnS(GetHited(shooter.transform, target.transform), Helpers.NetViewID);
    }

    /// <summary>
    /// A character's HnS team changed (CharConnector.SetTeamHideAndSeek); the player database
    /// sends it to everyone, and then calls SetTeamMembersForHideAndSeek.
    /// </summary>
    public void ChangeTeamHnS(string netViewID, int team)
    {
        if (pDatabase == null)
            pDatabase = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>();
        pDatabase.ChangeTeamHnS(netViewID, team);
    }

    /// <summary>
    /// Rebuilds the seeker (red) and hider (blue) lists from the player database, shows the local
    /// player's team and the hiders still to find.
    /// </summary>
    public void SetTeamMembersForHideAndSeek()
    {
        if (pDatabase == null)
            pDatabase = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>();
        UpdateAllPlayersFromDatabaseHnS();

        if (txtHnSTeam != null)
        {
            PlayerDataClass me = pDatabase.PlayerList.FirstOrDefault(p => p.networkViewID == Helpers.NetViewID);
            if (me != null)
                SetMyHnsTeamColorsGUI(me.playerTeam);
        }
        PrintListOfPlayersLeft();
    }

    /// <summary>
    /// A found hider joins the seekers.
    /// </summary>
    public void TransferPlayerToRedTeam(PlayerDataClass player)
    {
        allBluePlayers.Remove(player.networkViewID);
        if (!allRedPlayers.Contains(player.networkViewID))
            allRedPlayers.Add(player.networkViewID);
        PrintListOfPlayersLeft();
    }

    /// <summary>
    /// Like GetEnemyForMeExclude without guard or deathmatch: a random player of the other HnS team
    /// (team 1 seeks among the blue hiders, any other team among the red seekers), never the
    /// excluded one. Null when there is none.
    /// </summary>
    public Transform GetEnemyForMeExcludeHnS(Transform exclude, int team)
    {
        RefreshPlayers();
        List<string> enemyTeam = team == 1 ? allBluePlayers : allRedPlayers;
        List<Transform> candidates = new List<Transform>();
        foreach (string netID in enemyTeam)
        {
            if (allPlayers.ContainsKey(netID) && allPlayers[netID] != null && allPlayers[netID].transform != exclude)
                candidates.Add(allPlayers[netID].transform);
        }
        if (candidates.Count == 0)
            return null;
        return candidates[Random.Range(0, candidates.Count)];
    }

    #endregion

    #region Chat bubbles

    /// <summary>
    /// Chat bubbles live on their own world-space canvas, loaded from Resources, with a small pool.
    /// </summary>
    private void SetupChatBubbles()
    {
        worldCanvasBubblesLocation = "UGUIPrefabs/WorldCanvasBubbles";
        GameObject canvasPrefab = Resources.Load<GameObject>(worldCanvasBubblesLocation);
        bubblePrefab = Resources.Load<GameObject>("UGUIPrefabs/ChatBubble");
        if (canvasPrefab == null || bubblePrefab == null)
        {
            Debug.LogError("Chat bubbles are not available.");
            return;
        }
        bubbleContainer = ((GameObject)Instantiate(canvasPrefab)).transform;
        Helpers.Pool(bubblePrefab, bubbleContainer, ref bubblePool, 5);
        bubblesInitialized = true;
    }

    /// <summary>
    /// Shows text in a bubble above the speaker for duration seconds (NavMeshPathFollow talks).
    /// </summary>
    public void ShowChatBubble(string text, Transform speaker, float duration)
    {
        if (!bubblesInitialized)
            return;
        GameObject bubble = Helpers.GetFromPool(bubblePrefab, bubbleContainer, ref bubblePool);
        TextMeshProUGUI label = bubble.GetComponentInChildren<TextMeshProUGUI>(true);
        if (label != null)
            label.text = text;
        StartCoroutine(FollowWithChatBubble(bubble, speaker, duration));
    }

    private IEnumerator FollowWithChatBubble(GameObject bubble, Transform speaker, float duration)
    {
        float timer = 0f;
        while (timer < duration && speaker != null)
        {
            bubble.transform.position = speaker.position + Vector3.up * 2.2f;
            Camera cam = Helpers.GetMainCamera();
            if (cam != null)
                bubble.transform.rotation = cam.transform.rotation;
            timer += Time.deltaTime;
            yield return null;
        }
        bubble.SetActive(false);
    }

    #endregion

    #region Debug helpers

    /// <summary>
    /// Debug cheats, checked every frame: holding Left Shift + A runs the aim bot (AimBot; Left Alt
    /// then kills its target).
    /// </summary>
    private void RegisterCheats()
    {
        if (character != null && Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.A))
            AimBot();
    }

    /// <summary>
    /// The path display: pathObject marks the next corner of the path to destinationPath, and line
    /// is its on/off state. It starts hidden.
    /// </summary>
    private void InitPathDisplay()
    {
        if (pathObject == null)
            pathObject = new GameObject("PathDisplay").transform;
        line = pathObject.GetComponent<LineRenderer>();
        if (line == null)
            line = pathObject.gameObject.AddComponent<LineRenderer>();
        line.enabled = false;
    }

    /// <summary>
    /// P toggles the path display. While it is on and a destination is set, the nav mesh path from
    /// the player is drawn (debug lines) and pathObject moves to its next corner.
    /// </summary>
    private void DrawPathKeybindings()
    {
        if (Input.GetKeyDown(KeyCode.P))
            line.enabled = !line.enabled;
        if (!line.enabled || shooter == null || destinationPath == Vector3.zero)
            return;

        NavMeshPath path = new NavMeshPath();
        if (!NavMesh.CalculatePath(shooter.transform.position, destinationPath, NavMesh.AllAreas, path))
            return;
        Vector3[] corners = path.corners;
        for (int i = 0; i < corners.Length - 1; i++)
        {
            Debug.DrawLine(corners[i], corners[i + 1], Color.green);
        }
        pathObject.position = corners.Length > 1 ? corners[1] : destinationPath;
    }

    #endregion
}
