using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The game's client of its user service: signing in (a new email makes the account), the top-ten
/// list of the DF menu, and the server's copy of a signed-in player's weapons, maps and game data.
/// PlayerPrefs written here, all read elsewhere: "PlayerEmail" (also the score upload's and the
/// top-list highlight's email), "PlayerPassword" (the hash), "PlayerID" (set once the server
/// accepted the sign-in; guests have none) and "LoggedIn" (1/0).
/// </summary>
public class AutorizationController : MonoBehaviour
{
    private const string ServiceUrl = "http://users.example:11148/Service/UserService/";
    // The game's id at the service (the level editor and MenuManagerLightSaber send the same number; the top list
    // is asked for by it).
    private const int GameId = 4073;

    private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

    private int topTenRequest;
    private readonly List<GameObject> topTenRows = new List<GameObject>();

    /// <summary>
    /// Signs in, or makes the account when the email is new. The credentials are stored at once
    /// (the menus read them right after this call); the player's id follows when the server
    /// accepts, and then the server's weapons and maps are merged into the local ones. A refused
    /// password removes the stored credentials again. passwordIsEncrypted: the password is already
    /// the hash (as stored in "PlayerPassword"), not what the player typed.
    /// </summary>
    public void SignIn(string email, string password, bool passwordIsEncrypted)
    {
        email = email == null ? string.Empty : email.Trim();
        if (email.Length == 0 || string.IsNullOrEmpty(password))
        {
            Debug.LogError("Sign-in needs an email and a password.");
            return;
        }
        string hash = passwordIsEncrypted ? password : EncryptPassword(password);
        if (PlayerPrefs.GetString("PlayerEmail") != email)
        {
            PlayerPrefs.DeleteKey("PlayerID");
        }
        PlayerPrefs.SetString("PlayerEmail", email);
        PlayerPrefs.SetString("PlayerPassword", hash);
        StartCoroutine(SignInCoroutine(email, hash));
    }

    /// <summary>Fetches the best ten scores and shows them in the DF menu's leaderboard.</summary>
    public void GetTopTen()
    {
        topTenRequest++;
        StartCoroutine(TopTenCoroutine(topTenRequest));
    }

    /// <summary>
    /// Sends the gun's progress (level, experience, boost, unlock) to the server when the player
    /// is signed in; guests keep it on the device only. update: the server already holds the gun
    /// (false right after buying it); the service stores the record either way.
    /// </summary>
    public void SendGunData(GunClass gun, bool update)
    {
        if (gun == null || !PlayerPrefs.HasKey("PlayerID"))
        {
            return;
        }
        WWWForm form = UserForm();
        form.AddField("WeaponId", gun.ID.ToString());
        form.AddField("GunLevel", gun.GunLevel.ToString());
        form.AddField("Experience", gun.Experience.ToString());
        form.AddField("BoostActive", gun.BoostActive.ToString());
        form.AddField("Unlocked", gun.Unlocked.ToString());
        form.AddField("BoostEndTime", gun.boostEndTime ?? string.Empty);
        StartCoroutine(PostCoroutine("SetUserWeapon", form));
    }

    /// <summary>
    /// Sends the player's balances ("crystals", "chips") and saved achievements to the server when
    /// signed in. update as in SendGunData.
    /// </summary>
    public void SetGameData(bool update)
    {
        if (!PlayerPrefs.HasKey("PlayerID"))
        {
            return;
        }
        WWWForm form = UserForm();
        form.AddField("Coins", PlayerPrefs.GetInt("crystals"));
        form.AddField("Diamonds", PlayerPrefs.GetInt("chips"));
        form.AddField("Achivements", PlayerPrefs.GetString("NewAchievements"));
        StartCoroutine(PostCoroutine("SetUserGame", form));
    }

    /// <summary>Sends the map's unlock state to the server when signed in. update as in SendGunData.</summary>
    public void SetMapData(Map map, bool update)
    {
        if (map == null || !PlayerPrefs.HasKey("PlayerID"))
        {
            return;
        }
        WWWForm form = UserForm();
        form.AddField("MapId", map.ID);
        form.AddField("Name", map.Name ?? string.Empty);
        form.AddField("Unlocked", map.Unlocked.ToString());
        StartCoroutine(PostCoroutine("SetUserMap", form));
    }

    /// <summary>
    /// Tells the server the new password. The caller has already stored the new hash in
    /// "PlayerPassword" and passes the old hash; if the server refuses (the old one did not match
    /// its copy) the old hash is put back, so the stored credentials stay those the server knows.
    /// </summary>
    public void ChangeUserPassword(string oldPassword)
    {
        string email = PlayerPrefs.GetString("PlayerEmail");
        string newPassword = PlayerPrefs.GetString("PlayerPassword");
        if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(oldPassword) || string.IsNullOrEmpty(newPassword))
        {
            return;
        }
        StartCoroutine(ChangePasswordCoroutine(email, oldPassword, newPassword));
    }

    /// <summary>One-way hash of a password: SHA-256 of its UTF-8 bytes, lower-case hex.</summary>
    public string EncryptPassword(string password)
    {
        using (SHA256 sha = SHA256.Create())
        {
            byte[] digest = sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty));
            var sb = new StringBuilder(digest.Length * 2);
            foreach (byte b in digest)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }

    /// <summary>A plain shape check: something@something.something, no spaces.</summary>
    public static bool IsEmail(string text)
    {
        return !string.IsNullOrEmpty(text) && EmailPattern.IsMatch(text.Trim());
    }

    /// <summary>
    /// The text inside the service's answer, &lt;string xmlns="..."&gt;text&lt;/string&gt;; "" for an
    /// empty or unreadable answer.
    /// </summary>
    public static string GetStringForResponse(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        try
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(text);
            XmlNodeList nodes = doc.GetElementsByTagName("string");
            return nodes.Count > 0 ? nodes[0].InnerText : string.Empty;
        }
        catch (XmlException e)
        {
            Debug.LogError("Unreadable server answer: " + e.Message);
            return string.Empty;
        }
    }

    #region Coroutines
    private IEnumerator SignInCoroutine(string email, string hash)
    {
        WWWForm form = new WWWForm();
        form.AddField("Email", email);
        form.AddField("Password", hash);
        form.AddField("GameId", GameId);
        WWW www = new WWW(ServiceUrl + "SignIn", form);
        yield return www;

        if (www.error != null)
        {
            // Offline: the stored credentials stay for the next automatic sign-in.
            Debug.LogError("Sign-in failed: " + www.error);
            yield break;
        }
        // Another account was signed in meanwhile.
        if (PlayerPrefs.GetString("PlayerEmail") != email)
        {
            yield break;
        }

        JsonUser user = FromJson<JsonUser>(GetStringForResponse(www.text));
        if (user == null || user.UserId <= 0)
        {
            Debug.LogError("Sign-in refused for " + email + ": wrong password.");
            PlayerPrefs.DeleteKey("PlayerID");
            PlayerPrefs.DeleteKey("PlayerEmail");
            PlayerPrefs.DeleteKey("PlayerPassword");
            PlayerPrefs.SetInt("LoggedIn", 0);
            yield break;
        }

        int userId = user.UserId;
        PlayerPrefs.SetInt("PlayerID", userId);
        PlayerPrefs.SetInt("LoggedIn", 1);
        Debug.Log("Signed in as " + email + " (user " + userId + ").");

        www = new WWW(ServiceUrl + "GetUserWeapons/" + userId + "/" + GameId);
        yield return www;
        if (www.error == null)
        {
            List<JsonUserWeapon> weapons = FromJson<List<JsonUserWeapon>>(GetStringForResponse(www.text));
            if (weapons != null && weapons.Count > 0 && Helpers.DataCont != null)
            {
                // Higher level and experience win; SetupGuns saves per character, the shared save
                // is written here as everywhere else.
                Helpers.DataCont.SetupGuns(weapons);
                if (!Constants.MORE_CHARACTERS)
                {
                    Helpers.DataCont.SaveGunDataToPlayerPrefs();
                }
            }
        }
        else
        {
            Debug.LogError("Could not fetch the weapons: " + www.error);
        }

        www = new WWW(ServiceUrl + "GetUserMaps/" + userId + "/" + GameId);
        yield return www;
        if (www.error == null)
        {
            List<JsonUserMap> maps = FromJson<List<JsonUserMap>>(GetStringForResponse(www.text));
            if (maps != null && maps.Count > 0 && Helpers.DataCont != null)
            {
                Helpers.DataCont.LoadMapData(maps);
            }
        }
        else
        {
            Debug.LogError("Could not fetch the maps: " + www.error);
        }

        SetGameData(true);
    }

    private IEnumerator TopTenCoroutine(int request)
    {
        WWW www = new WWW(ServiceUrl + "GetTop/" + GameId);
        yield return www;

        // Only the latest request fills the list.
        if (request != topTenRequest)
        {
            yield break;
        }
        if (www.error != null)
        {
            Debug.LogError("Could not fetch the top list: " + www.error);
            yield break;
        }
        List<Dictionary<string, object>> rows = FromJson<List<Dictionary<string, object>>>(GetStringForResponse(www.text));
        DfManager menu = FindObjectOfType<DfManager>();
        if (rows == null || menu == null || menu.spnlLeaderboard == null)
        {
            yield break;
        }

        // The rows of the previous list go; the menu's own pooled rows stay.
        foreach (GameObject row in topTenRows)
        {
            if (row != null)
            {
                Destroy(row);
            }
        }
        topTenRows.Clear();

        Transform panel = menu.spnlLeaderboard;
        var before = new HashSet<Transform>();
        for (int i = 0; i < panel.childCount; i++)
        {
            before.Add(panel.GetChild(i));
        }

        for (int i = 0; i < rows.Count; i++)
        {
            menu.PopulateLeaderboard(i + 1, Field(rows[i], "Score"), Field(rows[i], "Nick"), Field(rows[i], "Email"));
        }

        for (int i = 0; i < panel.childCount; i++)
        {
            Transform child = panel.GetChild(i);
            if (!before.Contains(child))
            {
                topTenRows.Add(child.gameObject);
            }
        }
    }

    private IEnumerator ChangePasswordCoroutine(string email, string oldPassword, string newPassword)
    {
        WWWForm form = new WWWForm();
        form.AddField("Email", email);
        form.AddField("OldPassword", oldPassword);
        form.AddField("NewPassword", newPassword);
        WWW www = new WWW(ServiceUrl + "ChangePassword", form);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError("Password change not sent: " + www.error);
            yield break;
        }
        if (GetStringForResponse(www.text) != "true")
        {
            Debug.LogError("The server refused the password change.");
            if (PlayerPrefs.GetString("PlayerEmail") == email && PlayerPrefs.GetString("PlayerPassword") == newPassword)
            {
                PlayerPrefs.SetString("PlayerPassword", oldPassword);
            }
        }
    }

    private IEnumerator PostCoroutine(string operation, WWWForm form)
    {
        WWW www = new WWW(ServiceUrl + operation, form);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(operation + " failed: " + www.error);
        }
    }
    #endregion

    #region Helpers
    /// <summary>A form that names the signed-in player and this game.</summary>
    private static WWWForm UserForm()
    {
        WWWForm form = new WWWForm();
        form.AddField("UserId", PlayerPrefs.GetInt("PlayerID"));
        form.AddField("GameId", GameId);
        return form;
    }

    private static T FromJson<T>(string json) where T : class
    {
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }
        try
        {
            return JsonConvert.DeserializeObject<T>(json, JsonSettings);
        }
        catch (JsonException e)
        {
            Debug.LogError("Unreadable server data: " + e.Message);
            return null;
        }
    }

    private static string Field(Dictionary<string, object> row, string key)
    {
        object value;
        return row != null && row.TryGetValue(key, out value) && value != null ? value.ToString().Trim() : string.Empty;
    }
    #endregion
}
