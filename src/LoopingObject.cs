/*
 * Keeps a background layer tiled endlessly without moving its root. OnEnable gathers the
 * SpriteRenderers of direct children. Duplicate places one clone on each side, one tile step
 * apart, giving three tiles that each run this component. In Update, each tile jumps its first
 * sprite three steps right once that sprite has left the camera on the left.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LoopingObject : MonoBehaviour
{
    private List<SpriteRenderer> backgroundPart;
    Vector2 direction = new Vector2(-1, 0);
    private Vector2 repeatableSize;
    /// <summary>
    /// Tiles are spaced by sprite width minus this amount, so neighbours overlap slightly.
    /// </summary>
    private float xOffset = 0.02f;

    private void OnEnable()
    {
        backgroundPart = new List<SpriteRenderer>();

        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            SpriteRenderer bgPart = child.GetComponent<SpriteRenderer>();

            if (bgPart != null) backgroundPart.Add(bgPart);
        }

        // Duplicate and Update both need at least one child sprite.
        if (backgroundPart.Count == 0)
            Debug.LogError("Nothing to scroll!");
    }

    public void Duplicate()
    {
        SpriteRenderer bgPart = backgroundPart.FirstOrDefault();
        Vector3 pos = transform.position;

        // With a sprite 10 wide, the first clone sits 9.98 to the right of this object.
        pos.x += bgPart.bounds.size.x - xOffset;

        GameObject newObject = Instantiate(gameObject, pos, Quaternion.identity);
        newObject.transform.parent = transform.parent;

        // Subtracting two steps from the right-hand position puts the second clone one step left
        // of the original, at -9.98.
        pos.x -= (bgPart.bounds.size.x - xOffset) * 2;

        newObject = Instantiate(gameObject, pos, Quaternion.identity);
        newObject.transform.parent = transform.parent;
    }

    void Update()
    {
        // The depth to this layer makes the viewport conversions return the screen edges at the
        // layer's own distance.
        float camDist = (transform.position - Camera.main.transform.position).z;
        float leftBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, camDist)).x;
        float rightBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, camDist)).x;

        Vector3 addPos = Vector3.zero;
        Vector3 backTransition = Vector3.zero;

        // Only leftward movement sets the borders. Otherwise both stay at zero.
        if (direction.x < 0)
        {
            addPos.x = rightBorder;
            backTransition.x = leftBorder;
        }

        var invisible = false;

        var bg = backgroundPart.FirstOrDefault();

        if ((direction.x < 0 && bg.transform.position.x < addPos.x) || (direction.x > 0 && bg.transform.position.x > addPos.x))
        {
            invisible = true;
        }
        // Being left of the right border and outside the frustum means the sprite has scrolled off
        // the left side. Three steps then place it after the other two tiles; with width 10, x -20
        // becomes 9.94.
        if (invisible && !bg.IsVisibleFrom(Camera.main))
        {
            Vector3 offset = bg.transform.position;
            offset.x += (bg.bounds.size.x - xOffset) * 3;
            bg.transform.position = offset;
        }
    }
}
