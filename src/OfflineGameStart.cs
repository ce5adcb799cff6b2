/*
 * Holds the scene's player objects and registers itself as the static Instance in Awake. On Start
 * it asks GameController to begin an offline game unless multiplayer is ready. SetAnimOff and
 * SetAnimOn freeze or release every listed player at once: its game-start flag, its AI movement
 * and its Animator. Every listed object therefore needs a BotControlScript, a SimpleAI and an
 * Animator.
 */
using System.Collections.Generic;
using UnityEngine;

public class OfflineGameStart : MonoBehaviour
{
    public static OfflineGameStart Instance;
    public List<GameObject> players = new List<GameObject>();

   

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (!GameController.instance.isMultiplayerReady)
        {
            GameController.instance.OnOfflineGameStart();
        }
    }


    public void SetAnimOff()
    {
        for (int i = 0; i < players.Count; i++)
        {
            BotControlScript bot = players[i].GetComponent<BotControlScript>();
            bot.isGameStart = false;
            SimpleAI aiMove = players[i].GetComponent<SimpleAI>();
            aiMove.isMove = false;
            players[i].GetComponent<Animator>().enabled = false;
        }
    }

    public void SetAnimOn()
    {
        for (int i = 0; i < players.Count; i++)
        {
            BotControlScript bot = players[i].GetComponent<BotControlScript>();
            bot.isGameStart = true;

            SimpleAI aiMove = players[i].GetComponent<SimpleAI>();
            aiMove.isMove = true;
            players[i].GetComponent<Animator>().enabled = true;
        }
    }

}
