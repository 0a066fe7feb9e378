/*
 * Scrolls an NGUI scroll view every frame and snaps it onto a chosen child. StopAtChild only
 * records an index. The next Update moves the view to that child, swaps its sprite, disables the
 * scroll view and clears the index. SetScrollState turns scrolling back on.
 */
using UnityEngine;

public class AutoScrollLottery : MonoBehaviour
{
    public UIScrollView scrollView;     // 指向ScrollView的指针
    public float scrollSpeed = 10f;     // 制定不同的图片之间的滚动速度

    private bool scroll = true;         // 表示是否在滚动
    public int stopChildIndex         // 指向应该停止的节点
        = -1; 

    // Use this for initialization
    void Start()
    {
		
    }

    // Update is called once per frame
    void Update()
    {
        // A pending stop also waits here until the scroll view is enabled again.
        if (!scrollView.enabled)
        {
            return;
        }

        if (stopChildIndex >= 0) // 表示应该停止的时候
        {
            // Puts the child at the origin by mirroring its local x. A child at x = 300 moves the
            // view to -300 and sets the clip offset to 300.
            float childWidth = transform.GetChild(stopChildIndex).transform.localPosition.x;
            transform.GetChild(stopChildIndex).transform.GetChild(0).GetComponent<UISprite>().spriteName = "Fight_diban_04";
            scrollView.transform.localPosition = new Vector3(-childWidth, 0, 0);
            scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(childWidth, 0);
            scrollView.enabled = false;
            // Cleared so the snap runs only once per request.
            stopChildIndex = -1;
        }

        if (scroll)
        {
            scrollView.Scroll(scrollSpeed * Time.deltaTime);
        }
    }

    public void SetScrollState(bool scroll)
    {
        this.scroll = scroll;
        scrollView.enabled = true;
    }

	public void StopAtChild(int childIndex) {
		stopChildIndex = childIndex;
	}
}
