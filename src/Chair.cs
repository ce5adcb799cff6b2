/*
 * When a "Player"-tagged object enters this trigger, the chair disables its own box collider and
 * marks that bot as reserved. If the bot's SimpleAI is enabled, it stops the AI's movement and
 * copies its player's name into playerToFollow. It then reports the bot's name to the offline game
 * controller as the winner.
 */
using UnityEngine;

public class Chair : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag== "Player")
        {       
            GetComponent<BoxCollider>().enabled = false;
            other.gameObject.GetComponent<BotControlScript>().isReserved = true;
            SimpleAI AIControl = other.gameObject.GetComponent<SimpleAI>();
            if (AIControl.enabled==true)
            {
                AIControl.isMove = false; 
                AIControl.playerToFollow = AIControl.player.name;
            }
             // set to bot who sit first
            Off_GameController.Instance.SetGameOver(other.gameObject.name);
        }
    }

}
