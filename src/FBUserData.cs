/*
 * Holds shared game state behind static methods. Map progress, targets, stars, and the user name,
 * id and score go to PlayerPrefs, with map keys depending on GameData.levelGcoin. The avatar
 * sprite and the friend list live only in memory for the run. ObjFriend is the plain record for
 * one friend, and GetMapTarget stores a hook that SetMapTarget later fires.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjFriend
{
    public string name;
    public string id;
    public int score;
    public Sprite sprite;


    public ObjFriend(string name1, string id1, int score1, Sprite sprite1)
    {
        name = name1;
        id = id1;
        score = score1;
        sprite = sprite1;
    }

    public ObjFriend()
    {
        name = string.Empty;
        id = string.Empty;
        score = 0;
        sprite = null;
    }
}

public class GameState : MonoBehaviour
{
    /// <summary>
    /// Not saved; null until SetUserSprite is called in this run.
    /// </summary>
    private static Sprite userSprite = null;
    private static List<ObjFriend> lisObjFriend = new List<ObjFriend>();
    /// <summary>
    /// Set by GetMapTarget and replaced by each later call, so only the latest one runs in
    /// SetMapTarget.
    /// </summary>
    private static System.Action actionSetTarget = null;

    #region GIVE MAP
    public static int GetMapTarget(System.Action _methodSetTarget)
    {
        actionSetTarget = _methodSetTarget;

        if (GameData.levelGcoin == 1)
        {
            int target = PlayerPrefs.GetInt("SetMapTargetttt", -1);
            // -1 marks no saved target, so the highest unlocked map is returned instead.
            return target == -1 ? GetMapMax() : target;
        }
        else
        {
            // Levels other than 1 add the level number to the key; e.g. level 3 reads
            // SetMapTargetttt3.
            int target = PlayerPrefs.GetInt("SetMapTargetttt" + GameData.levelGcoin, -1);
            return target == -1 ? GetMapMax() : target;
        }    
    }

    public static void SetMapTarget(int _mTarget)
    {
        if (GameData.levelGcoin == 1)
        {
            PlayerPrefs.SetInt("SetMapTargetttt", _mTarget);
        }
        else
        {
            PlayerPrefs.SetInt("SetMapTargetttt" + GameData.levelGcoin, _mTarget);
        }    

        if (actionSetTarget != null)
            actionSetTarget();
    }

    //Map unlock up to the maximum map
    public static void SetMapMax(int mapMax)
    {
        if (GameData.levelGcoin == 1)
        {
            PlayerPrefs.SetInt("MapMax", mapMax);
        }
        else
        {
            PlayerPrefs.SetInt("MapMax_" + GameData.levelGcoin, mapMax);
        }
    }
	public static int GetMapMax()
	{
        if (GameData.levelGcoin == 1)
        {
            return PlayerPrefs.GetInt("MapMax", 1);
        }
        else
        {        
            // Other levels start at 2 when nothing is saved; e.g. level 3 reads MapMax_3 and gives
            // 2 on a fresh install, while level 1 starts at 1.
            return PlayerPrefs.GetInt("MapMax_" + GameData.levelGcoin, 2);
        }
    }
    /// <summary>
    /// Same lookup as above but for a level passed in, so another level's progress can be read
    /// without changing GameData.levelGcoin.
    /// </summary>
    public static int GetMapMax(int levelMap)
    {
        if (levelMap == 1)
        {
            return PlayerPrefs.GetInt("MapMax", 1);
        }
        else
        {         
            return PlayerPrefs.GetInt("MapMax_" + levelMap, 2);
        }
    }

    public static void SetStar(int mapIndex, int numberStar)
    {
        if (GameData.levelGcoin == 1)
        {
            PlayerPrefs.SetInt("NumberStar" + mapIndex, numberStar);
        }
        else
        {
            // E.g. map 4 on level 2 saves under NumberStar4_2, while level 1 saves under
            // NumberStar4.
            PlayerPrefs.SetInt("NumberStar" + mapIndex + "_" + GameData.levelGcoin, numberStar);
        }
    }

    public static int GetStar(int mapIndex)
    {
        if (GameData.levelGcoin == 1)
        {
            return PlayerPrefs.GetInt("NumberStar" + mapIndex, 0);
        }
        else
        {
            if(mapIndex == 1)
            {
                // On levels other than 1, the first map always reports 5 stars, whatever was
                // saved.
                return 5;
            }
            return PlayerPrefs.GetInt("NumberStar" + mapIndex + "_" + GameData.levelGcoin, 0);
        }
    }
    #endregion
    #region USER INFOR
    public static void SetUserName(string userName)
    {
        PlayerPrefs.SetString("userName", userName);
    }

    public static string GetUserName()
    {
        return PlayerPrefs.GetString("userName");
    }

    public static void SetUserID(string id)
    {
        PlayerPrefs.SetString("userID", id);
    }

    public static string GetUserID()
    {
        return PlayerPrefs.GetString("userID", string.Empty);
    }

    public static void SetUserSprite(Sprite sprite)
    {
        userSprite = sprite;
    }

    public static Sprite GetUserSprite()
    {
        return userSprite;
    }

    public static void SetUserScore(int score)
    {
        PlayerPrefs.SetInt("userScore", score);
    }

    public static int GetUserScore()
    {
        return PlayerPrefs.GetInt("userScore", 0);
    }

    #endregion

    #region FRIEND INFOR

    public static void AddFriend(string name, string id, int scoreF, Sprite sprite)
    {
        // Friends without a sprite or with an empty name are dropped; ids are not checked for
        // duplicates here.
        if (sprite != null && name != string.Empty)
        {
            lisObjFriend.Add(new ObjFriend(name, id, scoreF, sprite));
        }
    }

    public static void SetFriendNewScore(string id, int newScore)
    {
        // Only the first friend with a matching id is changed; an unknown id changes nothing.
        foreach (ObjFriend obj in GetLisObjFriend())
        {
            if (obj.id == id)
            {
                obj.score = newScore;
                break;
            }
        }
    }

    public static List<ObjFriend> GetLisObjFriend()
    {
        // Returns the live list rather than a copy, so changes made by callers alter the stored
        // friends.
        return lisObjFriend;
    }
    #endregion
}
