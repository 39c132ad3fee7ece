using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows, in the Menu, the player's Facebook name and picture and the friends who play, best score
/// (highest map) first, one slot each.
/// </summary>
public class ControllerSeneBegin : MonoBehaviour
{
    public static ControllerSeneBegin instan;

    [SerializeField]
    TextMesh texUserName;
    [SerializeField]
    SpriteRenderer sprUser;
    [SerializeField]
    TextMesh[] texFriends;
    [SerializeField]
    SpriteRenderer[] sprFriends;
    /// <summary>
    /// Friends' pictures arrive after their scores, so the list is drawn this many seconds later.
    /// </summary>
    [SerializeField]
    float timeDelaySetFriend = 1;

    void Awake()
    {
        if (instan == null)
        {
            instan = this;
        }
    }

    void Start()
    {
        // Fired when the friends' scores come in while the Menu is open.
        FBLoginAndGetFriend.userFriend = DelaySetFriend;
        SetFriend();
    }

    public void DelaySetFriend()
    {
        CancelInvoke("SetFriend");
        Invoke("SetFriend", timeDelaySetFriend);
    }

    void SetFriend()
    {
        texUserName.text = GameState.GetUserName();
        sprUser.sprite = GameState.GetUserSprite();
        // A copy, so the stored list keeps its order.
        List<ObjFriend> friends = new List<ObjFriend>(GameState.GetLisObjFriend());
        friends.Sort((a, b) => b.score.CompareTo(a.score));
        for (int i = 0; i < texFriends.Length; i++)
        {
            bool isFriend = i < friends.Count;
            texFriends[i].gameObject.SetActive(isFriend);
            sprFriends[i].gameObject.SetActive(isFriend);
            if (isFriend)
            {
                texFriends[i].text = friends[i].name + ": MAP " + friends[i].score;
                sprFriends[i].sprite = friends[i].sprite;
            }
        }
    }
}
