/*
 * Lets two fingers scale or drag a target object. Update picks a mode each frame and calls Scale
 * or Move: a change in finger spacing of at least 100 pixels selects scaling, and otherwise the
 * pair drags the object. Both flags reset only when every finger lifts.
 */
using UnityEngine;

/// <summary>
/// 图片放大缩小及图片拖动功能
/// </summary>
public class AlbumImageControl : MonoBehaviour
{
	Vector2 StartPoint=new Vector2();
	Vector2 StartPoint2=new Vector2();
	Vector2 MoveMidPosition=new Vector2();

	//两手指之间开始时的距离
	float StartDistance;

	//两手指之间当前距离
	float CurrentDistance;

	//是否执行放大还是缩小
	bool b_Scale;
	//是否执行移动
	bool b_Move;

	//v2图片的高宽比
	float PictureProportion;

	public GameObject AlbumImage;

	bool Right=true;
	bool Left=true;
	public bool CanControl=true;

	void Update ()
	{
		if(CanControl)
		{

			if (Input.touchCount == 0) {
					b_Scale = false;
					b_Move = false;
			}

			if (Input.touchCount == 2) {

					//初始点击位置
					if (Input.GetTouch (0).phase == TouchPhase.Began) {
							StartPoint = Input.GetTouch (0).position;
					}

					//开始时第二只手指点击的位置
					if (Input.GetTouch (1).phase == TouchPhase.Began) {
							StartPoint = Input.GetTouch (0).position;
							StartPoint2 = Input.GetTouch (1).position;
							StartDistance = (StartPoint - StartPoint2).magnitude;
					}

					//当前两只手指移动后的距离
					CurrentDistance = (Input.GetTouch (0).position - Input.GetTouch (1).position).magnitude;

					//两只手指之间的距离大于一定距离才算放大缩小，并且二次修改B_scale和B_move
					if (Mathf.Abs (CurrentDistance - StartDistance) >= 100) {
							b_Scale = true;
							b_Move = false;
					}

					//当点击误差小于多少时不执行放大操作，执行移动操作，并且二次修改B_move和B_scale
					if (!b_Scale) {
							b_Scale = false;
							b_Move = true;
					}

					//放大
					if (b_Scale) {
							Scale (CurrentDistance - StartDistance);
					}

					//移动
					if (b_Move) {

							Move ();
					}

			}
			}
    }

	void Scale(float ScaleValue)
	{
		//图形大小调整根据当前图片宽高比例错类似手机从横屏到竖屏变化时图形放大缩小情景（注：采用this.transform.localScale = new Vector3(1, 1, PictureProportion)
		//会有要显示的图形类似从一个圆变为一个椭圆的感觉，所以要根据宽高的比例对手指间距离大小差值进行调整）
		Vector3 MapScale =new Vector3(1,0,PictureProportion)*ScaleValue*Time.deltaTime*100;
		// Steps above 200 are dropped: a 120-pixel change at deltaTime 0.02 gives 240 and is
		// ignored, while -50 gives -100 and shrinks x by 100 only while x is at least 500, since
		// below 500 only growth is applied; y has factor 0 and never changes.
		if(Mathf.Abs(ScaleValue*Time.deltaTime*100)<=200)
		{
			if(AlbumImage.transform.localScale .x>=500)
			{
				AlbumImage.transform.localScale =AlbumImage.transform.localScale +MapScale ;
			}else if(AlbumImage.transform.localScale .x<=500 &&ScaleValue>=0)
			{
				AlbumImage.transform.localScale =AlbumImage.transform.localScale +MapScale ;
			}

		}
		// Resetting the baseline makes the next ScaleValue the spacing change since this frame,
		// not since the fingers landed.
		StartDistance = CurrentDistance;
	}

	void Move()
	{
		if (Input.GetTouch (0).phase  == TouchPhase.Began || Input.GetTouch (1).phase == TouchPhase.Began) {
			MoveMidPosition= new Vector2((Input.GetTouch(0).position.x+Input.GetTouch(1).position.x)/2,(Input.GetTouch(0).position.y+Input.GetTouch(1).position.y)/2);
		}
		Vector2 TouchMidPosition=new Vector2((Input.GetTouch(0).position.x+Input.GetTouch(1).position.x)/2,(Input.GetTouch(0).position.y+Input.GetTouch(1).position.y)/2);
		Vector3  TransformPosition=new Vector3(TouchMidPosition.x-MoveMidPosition.x,TouchMidPosition.y-MoveMidPosition.y,0);
		// Normalizing discards the drag length, so the object moves toward the midpoint's
		// direction at a fixed 10 units per second; a still midpoint gives zero.
		AlbumImage.transform.position += TransformPosition.normalized*Time.deltaTime*10;
		MoveMidPosition=TouchMidPosition;
	}
	//判断是否与盒子碰撞到，有则限制方向移动
	void HitBool(string name)
	{
		switch (name)
		{
			case "CurrentLeftLimitRayCast":
			if(Left)
			{
				Left=false;
			}else{
				Left=true;
			}
			break;
		    case "CurrentRightLimitRayCast":
			if(Right)
			{
				Right=false;
			}else{
				Right=true;
			}
			break;
		}
	}
	//获取图片的高宽比
	void GetProportion()
	{
		 PictureProportion = AlbumImage.transform.localScale.z / AlbumImage.transform.localScale.x;
	}
}
