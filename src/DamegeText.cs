/*
 * Shows a damage number as up to 12 pooled digit sprites. SetCount places and colors the digits.
 * Update then works in 0.05 s steps: it pulses the group's scale, drifts it upward and lifts lower
 * digits into line. It returns the object to the pool when its timer ends.
 */
using UnityEngine;

/// <summary>
/// ダメージテキスト ダメージ数値表示オブジェです 上に上がっていきます
/// </summary>
public class DamegeText : PoolObjMana<DamegeText>
{
	SpriteRenderer[] num19;

	float updTime = 0;
	float time;

	int uptTimes = 0;

	float tx;

    float tl;
    int len;

    public SpriteRenderer PNum1_19;
    
    public float baisoku = 1;

    protected override void Init()
    {
		// Twelve renderers are made once per pooled object, so SetCount can show at most 12
		// digits; sortingOrder rises with the index.
		num19 = new SpriteRenderer[12];
		for ( int i = 0; i < num19.Length; i++ ) {
			var digitRenderer = Instantiate( PNum1_19, transform );
            digitRenderer.sortingOrder = 20 + i;
			num19[i] = digitRenderer;
		}
	}

	void Update()
	{
		updTime += Time.deltaTime;
		if ( updTime > 0.05 ) {
			time += updTime * baisoku;

			// With baisoku 1 this ends when time reaches about 0.47 s, since 9.5 × 0.47³ ≈ 1.
			if ( (1 - 9.5f * time * time * time) <= 0 ) {
				// Stops at the first disabled renderer, relying on SetCount having enabled indices
				// 0 to len-1 in a row.
				foreach ( var v in num19 ) {
                    if (v.enabled == false) {
                        break;
                    }
					v.enabled = false;
				}
				enabled = false;

				ReturnPool();

                return;
            }

            Vector3 pos = transform.position;
            // The first three steps set scale 1.25 with x jitter, then 1.1 with jitter, then 1;
            // later steps keep the last jittered x.
            if (uptTimes <= 2) {
                if ( uptTimes ==1 ) {
                    pos.x = tx + Random.Range( -2f, 2f );
                    Vector3 s = transform.localScale;
                    s.x = s.y = 1.1f;
                    transform.localScale = s;
                }
                else if ( uptTimes == 2) {
                    transform.localScale = Vector3.one;
                }
                else {
                    pos.x = tx + Random.Range( -2f, 2f );
                    Vector3 s = transform.localScale;
                    s.x = s.y = 1.25f;
                    transform.localScale = s;
                }

                ++uptTimes;
            }
            pos.y += 10.5f * updTime;
			transform.position = pos;

			//  小さい順
			for ( int i = 0; i < len - 1; i++ ) {
				if ( num19[i] != null ) {
					Vector3 p = num19[i].transform.position;
					p.y -= transform.position.y;

					if ( p.y < 0 ) {
						// Digits below the parent rise at (len - i) × 5 per second, so earlier
						// indices catch up faster; any overshoot is clamped to 0 on the next step.
						// The loop bound skips the last digit.
						p.y += (len - i) * updTime * 5;
					}
					else if ( p.y > 0 ) {
						p.y = 0;
					}


					p.y += transform.position.y;

					num19[i].transform.position = p;
				}
			}


            updTime = 0;
		}
	}

	public void SetCount(int[] intA, Sprite[] numSprites, Color c, Vector2 pos, float[] zureX, float scale, int fontNum = 0, float baisoku = 1)
    {
		//  トランスフォームリセットしにゃいと数字俊美してエラーする
		transform.localScale = GALBETIATemp.v3_111;

		var newpos = transform.position;
		newpos.x = pos.x;
		newpos.y = pos.y;
        this.baisoku = baisoku;
		
		updTime = 0;

		len = intA.Length;

		newpos.x -= 5 * len;
		transform.position = newpos;
		//  数字の横のずれ
		tx = newpos.x;
		//  数字の縦だから横でいいんだって
		//  ずれ３人以上で
		float zuresizex = 3.5f - (len * 0.3f);

        // Example for len 3: zuresizex is 2.6, the start is lowered by 7.8, and each digit adds
        // 2.6, giving offsets -5.2, -2.6 and 0.
        if (len > 2)
        {
            newpos.y -= len * zuresizex;
        }
        newpos.x += len * 12;

        int prevDigit = 0;
        for (int i = 0; i < len; i++)
        {
            var ob = num19[i];
            int digit = intA[i];
            if (digit > 39)
            {
                digit = 39;
            }
            // Each digit moves left by the zureX entry of the previous clamped digit, using index
            // 0 for the first.
            newpos.x -= zureX[prevDigit];
            TransformExtension.setLocalScale( ob.transform, scale);

            if (len > 2)
            {
                newpos.y += zuresizex;
            }

            ob.enabled = true;
            ob.transform.position = newpos;



            //  なぜかここの位置が重要
            if (digit < 0)
            {
                digit = 0;
            }

            ob.sprite = numSprites[digit];

			ob.color = c;

            prevDigit = digit;
        }

		Vector3 tempScale = transform.localScale;
		tl = tempScale.x;
        // This 1.4× enlargement is replaced by the 1.25 set on Update's first step.
        tempScale.x = tempScale.y = tl * 1.4f;
		transform.localScale = tempScale;

		updTime = 0;
		time = 0;

		uptTimes = 0;

		enabled = true;
	}
}
