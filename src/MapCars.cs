/*
 * Draws a square minimap in the top-left GUI area with a pointer for the player's car and one for
 * each AI car. World positions become fractions of the way between the MapMarker1 and MapMarker2
 * scene objects, then pixels. Start reads the markers and sizes the map from screen height;
 * ShowMap gathers the cars from the Generator and turns drawing on, and OnGUI draws only after
 * that.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapCars : MonoBehaviour
{
    private Generator generator;
    GUIStyle mapBigStyle;
    GUIStyle pointerPlayerStyle;
    GUIStyle pointerOpponentsStyle;
    Vector3 mapMarker1;
    Vector3 mapMarker2;
    Transform player;
    List<Transform> opponents;
    float pointerDimensions = 20;
    float mapOffSetX;
    float mapOffSetY;
    float startMapOffSetY;
    float mapScale;
    float percentageOfScreenHeight = 0.5f;
    float percentageOfPointersHeight = 0.05f;
    float speed = 0.7f;
    float tParamMiniMap = 0;
    public bool Show { get; set; }

    // Use this for initialization
    void Start()
    {

        if (!generator)
            generator = GetComponent<Generator>();

        mapMarker1 = GameObject.Find("MapMarker1").transform.position;
        mapMarker2 = GameObject.Find("MapMarker2").transform.position;
        // The map is a square half the screen height wide, and pointers are 5% of that: at 1080 px
        // the map is 540 px and each pointer 27 px.
        mapScale = (int)(percentageOfScreenHeight * Screen.height);
        pointerDimensions = percentageOfPointersHeight * mapScale;
        startMapOffSetY = mapOffSetY;

        InitPointersValues();

    }

    public void ShowMap()
    {
        // The opponents list is built only here, so Show must be turned on through this method for
        // OnGUI to find it; cars with Ai set count as opponents.
        player = generator.Player.Body.transform;
        opponents = new List<Transform>();
        for (int i = 0; i < generator.PlayersList.Count; i++)
        {
            if (generator.PlayersList[i].Ai)
                opponents.Add(generator.PlayersList[i].Body.transform);
        }

        Show = true;
    }

    void InitPointersValues()
    {
        mapBigStyle = new GUIStyle
        {
            normal =
            {
                background = Resources.Load("CarsMod/Textures/MapTextures/mapTexture") as Texture2D
            },
        };

        pointerPlayerStyle = new GUIStyle
        {
            fontStyle = FontStyle.Bold,
            alignment = TextAnchor.MiddleCenter,
            normal =
            {
                textColor = Color.white,
                background = Resources.Load("CarsMod/Textures/MapTextures/pointerPlayer") as Texture2D
            }
        };

        pointerOpponentsStyle = new GUIStyle
        {
            alignment = TextAnchor.MiddleCenter,
            normal =
           {
                background = Resources.Load("CarsMod/Textures/MapTextures/pointerOpponents") as Texture2D
            }
        };
    }

    /// <summary>
    /// Returns how far the position lies from MapMarker1 toward MapMarker2 on x and z, so
    /// MapMarker1 maps to (0,0) and MapMarker2 to (1,1); with markers at x 100 and -100, x 0 gives
    /// 0.5. The markers must differ on both axes.
    /// </summary>
    Vector2 WorldToTexture(Vector3 posOfInterest)
    {
        //We can check if a position is in our map with simillar triangles maths;
        float mapWidth = (mapMarker1.x - mapMarker2.x); // Distance in metres - Must be the same as in your map !
        float mapHeight = (mapMarker1.z - mapMarker2.z); // Distance in metres - Must be the same as in your map !
        Vector2 tempMapPos = new Vector2(0, 0); // The position relative to the texture

        float posXOnMap = (mapMarker1.x - posOfInterest.x);
        float posYOnMap = (mapMarker1.z - posOfInterest.z);

        ///Calculate the player position relative to the texture
        tempMapPos.x = posXOnMap / mapWidth;
        tempMapPos.y = posYOnMap / mapHeight;

        return tempMapPos; // Success
    }

    /// <summary>
    /// Scales the fraction to pixels, shifts by half a pointer so the box is centred on the point,
    /// and flips y so fraction 0 lands at the bottom: with a 540 px map and 27 px pointer, y 0
    /// gives 526.5 and y 1 gives -13.5.
    /// </summary>
    Vector2 GetMapPos(Vector2 posTarget)
    {
        //Convert position on the map to GUI position.
        float x = posTarget.x * mapScale;
        float y = posTarget.y * mapScale;
        float newPosX = x - pointerDimensions / 2;
        float newPosY = y * -1 - pointerDimensions / 2 + mapScale;

        Vector2 result = new Vector2(newPosX, newPosY);
        return result;
    }

    void GuiBox(Transform target, GUIStyle pointer)
    {
        Vector2 mapPos = WorldToTexture(target.position);
        Vector2 pointerPos = GetMapPos(mapPos);
        GUI.Box(new Rect(pointerPos.x, pointerPos.y, pointerDimensions, pointerDimensions), "", pointer);
    }

    void OnGUI()
    {
        if (Show)
        {
            GUI.BeginGroup(new Rect(mapOffSetX, mapOffSetY, mapScale, mapScale), mapBigStyle);
            for (int i = 0; i < opponents.Count; i++)
            {
                GuiBox(opponents[i], pointerOpponentsStyle);
            }
            // Drawn after the opponents so the player pointer sits on top; the Unity null check
            // skips it once the body is destroyed.
            if (player)
                GuiBox(player, pointerPlayerStyle);
            GUI.EndGroup();
        }
    }


}
