/*
 * Tosses a dropped item in a short arc to a random nearby x, then sinks it toward y = 0 and
 * enables its collider. OnEnable resets state so the first Update afterwards calls IntiMove to
 * derive the arc from the current position; later Updates evaluate that arc from elapsed time t.
 */
using UnityEngine;

public class GroundItem : MonoBehaviour
{
    public Collider2D coll;
	public int type;
	
	private float MAX_Y = 0.3f;
    private float peakTime = 0.5f;
    private Vector3 destPos;
	private Vector3 startPos;
    private float vx;
    private float vy;
    private float g;
    private float time;

    private float peakHeight;
    private float dh;

    private float t;
	private bool isInit;


	void OnEnable () {
		coll.enabled = false;
		isInit = false;

        t = 0;
	}

	void IntiMove()
	{
		startPos = transform.position;
        destPos = startPos;
        destPos.x += Random.Range(-0.4f, 0.4f);
		destPos.y = 0;
        dh = destPos.x - startPos.y;
        MAX_Y = startPos.y + 0.3f;
        peakHeight = MAX_Y - startPos.y;
        // Chosen so the arc peaks 0.3 above start after peakTime seconds, e.g. g = 0.6/0.25 = 2.4
        // and vy = 1.2.
        g = 2 * peakHeight / (peakTime * peakTime);
        vy = Mathf.Sqrt(2 * g * peakHeight);
        time = 1;
        // Spreads the random x offset, at most 0.4 either way, over time = 1 second.
        vx = -(startPos.x - destPos.x) / time;
	}
	
    void Update()
	{
        if (!isInit) {
            isInit = true;
            IntiMove();
        }
        t += Time.deltaTime;
        // At t = 1 the arc is back at start height (1.2 - 0.5 * 2.4 * 1 = 0), so from here y is
        // moved toward 0 instead.
        if (t > time)
        {
			coll.enabled = true;
            if (transform.position.y > 0) {
                Vector3 pos = transform.position;
                pos.y -= Time.deltaTime * 0.5f * g;
                transform.position = pos;
				return;
            }
			if (transform.position.y < -0.02f) {
				Vector3 pos = transform.position;
                pos.y += Time.deltaTime * 0.1f * g;
                transform.position = pos;
				return;
			}
            return;
        }

        float x = startPos.x + vx * t;
        float y = startPos.y + vy * t - 0.5f * g * t * t;
        transform.position = new Vector3(x, y, 0);
    }
}
