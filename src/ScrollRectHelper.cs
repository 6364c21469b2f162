/*
 * Snaps a horizontal ScrollRect to evenly spaced pages. Awake derives the normalized position of
 * each page from the child count of listItem. Drag end, the two page buttons and ToTarPage each
 * choose a target value. Update eases horizontalNormalizedPosition toward that target whenever no
 * drag is in progress. OnEnable presets the target from the current level id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollRectHelper : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
	float smooting; // 速度缓冲
	float normalSpeed = 5; //正常速度缓冲
	float highSpeed = 100; //按钮直接跳转速度
	int pageCount = 1; //一页几个，再填入listItem
	public GameObject listItem;  //组件父对象

	ScrollRect sRect;  //当前页面的Scrollrect
	float lastPageIndex; //当前索引页面 

	bool isDrag = false;  //鼠标是否在拖拽

	List<float> listPageValue = new List<float>() { 0f }; //初始化所有页的值
	float m_targetPos; //设置滑动进度 

	int nowindex; //当前页面索引
	float beginDragPos; // 开始拖拽的值
	float endDragPos; //结束拖拽的值

	float sensitivity = 0.11f; //根据自己页面的大小自己调整，  小了的话，滑动这一下的时候自动跳到下一页， 大了滑动这一下回跳到下一页

	private void Awake()
	{
		sRect = GetComponent<ScrollRect>();
		ListPageValueInit();
		smooting = normalSpeed;
	}

	private void OnEnable()
	{
		ShowNowPlayer();
	}

	/// <summary>
	/// 页面值得初始化，根据每一页面的个数，算出所有页面的值。比如总共有3页,默认已填入第一页的值是0f。所以算出第二页和第三页的值是 //得出的值可以根据结果自行定义，只要按照每一页的值都是均匀的即可
	/// 1/(3-1)=0.5f;  2/(3-1)=1;
	/// </summary>
	void ListPageValueInit()
	{
		// For example, 6 children with pageCount 1 give a lastPageIndex of 5, so
		// the page values are 0, 0.2, 0.4, 0.6, 0.8 and 1.
		if (listItem != null && listItem.transform.childCount != 0)
		{
			// Integer division drops a partial last page. lastPageIndex is a float, so the
			// divisions below give fractions. With a single page it is 0, the loop adds nothing,
			// and the list keeps only 0.
			lastPageIndex = listItem.transform.childCount / pageCount - 1;
			for (float i = 1; i <= lastPageIndex; i++)
			{
				listPageValue.Add(i / lastPageIndex);
			}
		}
	}

	/// <summary>
	/// button跳转页面 
	/// </summary>
	public IEnumerator ToTarPage(int tarIndex)
	{
		// This is an iterator, so it takes effect only when run with StartCoroutine; a direct call
		// does nothing.
		nowindex = tarIndex;
		m_targetPos = listPageValue[tarIndex];
		// The high speed lasts a single frame; when the coroutine resumes after the yield, the
		// normal easing rate comes back.
		smooting = highSpeed;
		yield return null;
		smooting = normalSpeed;
	}

	/// <summary>
	/// 滑动效果过渡
	/// </summary>
	void Update()
	{
		if (!isDrag)
		{
			// Each frame closes the fraction deltaTime*smooting of the remaining gap: at 60 fps
			// with speed 5 that is about 8 percent. At speed 100 the factor exceeds 1, Lerp clamps
			// it, and the position jumps straight to the target.
			sRect.horizontalNormalizedPosition = Mathf.Lerp(sRect.horizontalNormalizedPosition, m_targetPos, Time.deltaTime * smooting);
		}
	}


	public void OnBeginDrag(PointerEventData eventData)
	{
		isDrag = true;
		beginDragPos = sRect.horizontalNormalizedPosition;
	}



	public void OnEndDrag(PointerEventData eventData)
	{
		isDrag = false;
		endDragPos = sRect.horizontalNormalizedPosition;
		// Pushing the end value by sensitivity in the drag direction lets a short swipe reach the
		// next page. With pages 0, 0.2 and 0.4, a drag from 0.2 to 0.28 becomes 0.39 and snaps to
		// 0.4. A drag that ends where it began counts as backward.
		endDragPos = endDragPos > beginDragPos ? endDragPos + sensitivity : endDragPos - sensitivity;

		int tarIndex = 0;
		Debug.Log(listPageValue.Count);

		// This is a nearest-value search. On a tie the lower index wins, because only a strictly
		// smaller distance replaces the current best.
		float minValue = Mathf.Abs(listPageValue[tarIndex] - endDragPos);
		for (int i = 1; i < listPageValue.Count; i++)
		{
			float currentValue = Mathf.Abs(endDragPos - listPageValue[i]);
			if (currentValue < minValue)
			{
				tarIndex = i;
				minValue = currentValue;
			}
		}

		m_targetPos = listPageValue[tarIndex];
		nowindex = tarIndex;
		Debug.LogError("nowindex..." + m_targetPos);

	}

	/// <summary>
	/// button跳转上一页
	/// </summary>
	public void BtnLeftGo()
	{
		// The clamp keeps the index between 0 and lastPageIndex, which are the valid slots of
		// listPageValue.
		nowindex = (int)Mathf.Clamp(nowindex - 1, 0f, lastPageIndex);
		m_targetPos = listPageValue[nowindex];
	}

    /// <summary>
    /// button跳转下一页
    /// </summary>
    public void BtnRightGo()
	{
		// The clamp keeps repeated presses on the last page instead of stepping past the end of
		// listPageValue.
		nowindex = (int)Mathf.Clamp(nowindex + 1, 0f, lastPageIndex);
		m_targetPos = listPageValue[nowindex];

	}

	public void ShowNowPlayer()
	{
		int lvId =AppData.Instance.lvId;
		// Levels 0 to 3 map to the fixed targets 0, 0.2, 0.4 and 0.6, and every other id,
		// negatives included, maps to 1. These fixed values equal the page values of a six-page
		// list.
		if (lvId == 0)
		{
			m_targetPos = 0;
		}
		else if (lvId == 1)
		{
			m_targetPos = 0.2f;
		}
		else if (lvId == 2)
		{
			m_targetPos = 0.4f;
		}
		else if (lvId == 3)
		{
			m_targetPos = 0.6f;
		}
		else
		{
			m_targetPos = 1;
		}
		Debug.Log(m_targetPos);
	}






}
