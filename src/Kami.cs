/*
 * One confetti piece for the ending. Start picks a random spin, drift and color. Each frame it
 * then rotates, moves down and left, and destroys itself once it passes the bottom or left edge of
 * the main camera's view.
 */
using UnityEngine;
using UnityEngine.UI;

public class Kami : MonoBehaviour {

    private int x, y, z;
    private float rndX, rndY;

    private Vector2 destroyPos;


    // Use this for initialization
    void Start () {
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        // Integer Random.Range excludes its max, so each spin step is -10 to 9 degrees per frame.
        x = Random.Range(-10, 10);
        y = Random.Range(-10, 10);
        z = Random.Range(-10, 10);
        // Each frame it drifts up to 0.02 units left and falls 0.02 to 0.1 units; at 0.05 per
        // frame and 60 fps it falls 3 units a second.
        rndX = Random.Range(-0.02f, 0.0f);
        rndY = Random.Range(0.02f, 0.1f);
        
        // The range 0 to 6 gives each of the seven colors the same chance.
        switch (Random.Range(0, 7)) {
            case 0:
                GetComponent<Image>().color = Color.red;
                break;
            case 1:
                GetComponent<Image>().color = Color.blue;
                break;
            case 2:
                GetComponent<Image>().color = Color.cyan;
                break;
            case 3:
                GetComponent<Image>().color = Color.green;
                break;
            case 4:
                GetComponent<Image>().color = Color.yellow;
                break;
            case 5:
                GetComponent<Image>().color = Color.white;
                break;
            case 6:
                GetComponent<Image>().color = Color.magenta;
                break;
        }

        // Viewport (0,0) is the bottom-left corner, here in world coordinates.
        destroyPos = Camera.main.ViewportToWorldPoint(Vector2.zero);
    }
	
	// Update is called once per frame
	void Update () {

        transform.Rotate(new Vector3(x, y, z));
        transform.position = new Vector3(transform.position.x + rndX, transform.position.y - rndY, 0.0f);

        if (transform.position.y < destroyPos.y || transform.position.x < destroyPos.x) {
            Destroy(gameObject);
        }
	}
}
