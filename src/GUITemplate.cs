/*
 * Serializable holder of a template's id, name and texture path; each property reads and writes
 * its matching public field, so both names refer to one stored value.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GUITemplate
{
    public int id;          // Id sablona
    public string templateName;    // Ime sablona
    public string texturePath;    // Path do teksture sablona

    public int ID
    {
        get { return id; }
        set { id = value; }
    }

    public string Name
    {
        get { return templateName; }
        set { templateName = value; }
    }

    public string TexturePath
    {
        get { return texturePath; }
        set { texturePath = value; }
    }
}
