/*
 * Acts as a waypoint trigger for enemy bots. On entry it gives the bot this point's speed and
 * direction, moves its AI on to the next point number, and sets its facing at some points. Point5
 * to Point7 turn the bot to 90° and Point1 to Point3 turn it to 270°; any other point leaves its
 * rotation as it is.
 */
using UnityEngine;

public class TrackPoints : MonoBehaviour
{
    public int pointNumber;
    public float speed;
    public float direction;

    private void OnTriggerEnter(Collider other)
    {        
        BotControlScript control =other.gameObject.GetComponent<BotControlScript>();        
        if (other.gameObject.tag == "Player" && control.playerType == PlayerType.Enemy)
        {
            control.speed = speed;
            control.direction = direction;
            // Example: entering point 4 sets the bot's Pointnumber to 5.
            other.gameObject.GetComponent<SimpleAI>().Pointnumber = pointNumber+1;
            
            if (gameObject.name == "Point5" || gameObject.name=="Point6" || gameObject.name=="Point7")
            {
                other.gameObject.transform.rotation = Quaternion.Euler(0, 90, 0);
            }
            if (gameObject.name == "Point1" || gameObject.name == "Point2" || gameObject.name == "Point3")
            {
                other.gameObject.transform.rotation = Quaternion.Euler(0, 270, 0);
            }
        }

    }

}
