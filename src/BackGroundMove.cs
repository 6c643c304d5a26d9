using UnityEngine;

public class BackGroundMove : MonoBehaviour {

    //BackGround Move Speed
    public float m_moveSpeed;
    private Vector3 startPosition;
    private float m_BackGroundSizeY;

    // Use this for initialization
    void Start()
    {
        startPosition = transform.position;
        m_BackGroundSizeY = gameObject.renderer.bounds.size.y;

    }

    // Update is called once per frame
    void Update()
    {
        // Mathf.Repeat wraps the offset into 0 to height, so the background scrolls one height
        // then snaps back.
        float value = Mathf.Repeat(Time.time * m_moveSpeed, m_BackGroundSizeY);
        
        transform.position = startPosition + Vector3.down * value;
        
    }
}
