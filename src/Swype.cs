/*
 * Slides a panel between a middle position and a left position, driven by a drag release
 * (LastCklick) or by the buttons (BtnPresed). Each move is a coroutine that shifts the panel's
 * world x by a fixed step every frame until its anchored x reaches the target. BtnSwitch then
 * swaps which dot and which button are shown and which direction the next drag may take. The
 * shared moving flag ends every loop, and leftSide and rightSide decide which drag move is
 * allowed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Swype : MonoBehaviour 
{
	

	public GameObject pnl, img;
	Vector2 startPos;
	Vector2 endPos, result;
	Vector2 pnlMid, pnlRight, pnlLeft;
	RectTransform pnlRect, imgRect;
	bool moving = true;
	bool leftSide, rightSide;
	public GameObject round1, round2;
	public GameObject buttonLeft, buttonRight;
	public Animator parentAnimator;

	void Start()
	{
		pnlRect = pnl.GetComponent<RectTransform>();
		imgRect = img.GetComponent<RectTransform>();
		pnlMid = pnlRect.anchoredPosition;
		pnlRight = new Vector2(pnlMid.x + pnlRect.rect.x/1.5f, pnl.transform.position.y);
		// The left target is four image widths left of the starting anchored x.
		pnlLeft = new Vector2(pnlRect.anchoredPosition.x - imgRect.rect.width*4, pnl.transform.position.y);
		startPos = pnl.transform.position;
		// Starts in the middle state: the right button is live, and the next drag may move the
		// panel left.
		BtnSwitch("right");
	}

	void Update ()
	{
	}

	public void FirstCklick()
	{
		startPos = Input.mousePosition;	
	}


	public void LastCklick()
	{
		endPos = pnl.transform.position;
		result = new Vector2(pnlRect.anchoredPosition.x + imgRect.rect.width, pnl.transform.position.y);
		// Re-armed here because the last finished move left moving false.
		moving = true;
		Clkc();
	}



	public void Clkc()
	{
		StartCoroutine(OnClick());
	}


	public IEnumerator OnClick()
	{
		// A drag moves the panel left only when the scroll rect's horizontal position is at least
		// 0.2.
		if(leftSide && parentAnimator.gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition >= 0.2f)
		{
			while(moving)
			{
				yield return new WaitForEndOfFrame();
				pnl.transform.position = new Vector2(pnl.transform.position.x + Vector2.left.x * 10, pnl.transform.position.y);
				if(pnlRect.anchoredPosition.x <= pnlLeft.x)
				{
					moving = false;
					// Snaps to the exact target, because 10-unit steps can overshoot it.
					pnlRect.anchoredPosition = new Vector2(pnlLeft.x, pnlRect.anchoredPosition.y);
				}
						
			}
			BtnSwitch("left");
		}
		else if(rightSide)
		{
			// && binds tighter than ||, so the panel moves right when the position is between 0.4
			// and 0.9, or at most 0.2.
			if(parentAnimator.gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition >= 0.4f
				&& parentAnimator.gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition <= 0.9f
				||parentAnimator.gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition <= 0.2f)
			{
				while(moving)
				{
					yield return new WaitForEndOfFrame();
					pnl.transform.position = new Vector2(pnl.transform.position.x + Vector2.right.x * 10, pnl.transform.position.y);
					if(pnlRect.anchoredPosition.x >= pnlMid.x)
					{
						moving = false;
						pnlRect.anchoredPosition = new Vector2(pnlMid.x, pnlRect.anchoredPosition.y);
					}
				}
				BtnSwitch("right");
			}
		}
		
		yield return null;
	
	}

	void BtnSwitch(string side)
	{
		switch (side) 
		{
			case "left":
				round1.SetActive(false);
				round2.SetActive(true);
				buttonLeft.GetComponent<Button>().enabled = true;
				buttonRight.GetComponent<Button>().enabled = false;
				buttonLeft.GetComponent<Image>().enabled = true;
				buttonRight.GetComponent<Image>().enabled = false;
				// After moving left, only a rightward drag is allowed next.
				leftSide = false;
				rightSide = true;
				break;
			case "right":
				round2.SetActive(false);
				round1.SetActive(true);
				buttonRight.GetComponent<Button>().enabled = true;
				buttonLeft.GetComponent<Button>().enabled = false;
				buttonRight.GetComponent<Image>().enabled = true;
				buttonLeft.GetComponent<Image>().enabled = false;
				leftSide = true;
				rightSide = false;
				break;
		}
		
	}

	public IEnumerator LeftButton()
	{

		moving = true;
		while(moving)
		{
			yield return new WaitForEndOfFrame();
			// The button paths step 8 units and stop where the last step lands, without snapping
			// to the target as the drag path does.
			pnl.transform.position = new Vector2(pnl.transform.position.x + Vector2.right.x * 8, pnl.transform.position.y);
			if(pnlRect.anchoredPosition.x >= pnlMid.x)
			{
				moving = false;
			}
		}
		BtnSwitch("right");
	}

	public IEnumerator RightButton()
	{

		moving = true;
		while(moving)
		{
			yield return new WaitForEndOfFrame();
			pnl.transform.position = new Vector2(pnl.transform.position.x + Vector2.left.x * 8, pnl.transform.position.y);
			if(pnlRect.anchoredPosition.x <= pnlLeft.x)
			{
				moving = false;
			}
		}
		BtnSwitch("left");

	}

	public void BtnPresed(string side)
	{
		switch(side)
		{
			// The "right" button runs RightButton, which moves the panel left toward pnlLeft.
			case "right":
				StartCoroutine(RightButton());
			break;
			case "left":
				StartCoroutine(LeftButton());
			break;
		}
	}
}
