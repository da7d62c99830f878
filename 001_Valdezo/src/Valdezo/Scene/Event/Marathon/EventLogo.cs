/*
 * Shows an event logo texture with a message label under a given parent. The Initialize coroutine
 * places the object, layers the two widgets, sets the text and starts loading the texture by event
 * id. It then waits until either load callback reports completion, scales the object and sets
 * IsInitiazed_. SetAlpha fades label and texture together. OnDestroy destroys the label, the
 * texture's main texture, its material and the texture widget, nulling each reference.
 */
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.Event.Marathon
{
  public class EventLogo : MonoBehaviour
  {
    /// <summary>
    /// 文言
    /// </summary>
    [SerializeField] UILabel label_;

    /// <summary>
    /// ロゴテクスチャ
    /// </summary>
    [SerializeField] Valdezo.Common.UITextureCacher texture_;

    public bool IsInitiazed_
    { get; private set; }

    private void OnDestroy()
    {
      if( label_ ) {
        GameObject.Destroy( label_ );
        label_ = null;
      }

      if( texture_ ) {
        if( texture_.material ) {
          if( texture_.material.mainTexture ) {
            GameObject.Destroy( texture_.material.mainTexture );
            texture_.material.mainTexture = null;
          }

          GameObject.Destroy( texture_.material );
          texture_.material = null;
        }

        GameObject.Destroy( texture_ );
        texture_ = null;
      }
    }

    public IEnumerator Initialize( Transform parent, Vector2 pos, float scale, string eventId, string message )
    {
      transform.SetParent( parent );
      transform.localPosition = pos;
      // Depth 0 for the texture and 1 for the label keeps the message drawn over the logo.
      texture_.depth = 0;
      label_.depth = 1;

      // 文言
      label_.text = message;

      // ロゴ読み込み
      bool isComplete = false;
      // On success the widget takes the loaded texture's pixel size; on failure an error is
      // logged.
      texture_.LoadTexture( eventId,
        str => {
          texture_.width = texture_.mainTexture.width;
          texture_.height = texture_.mainTexture.height;
          isComplete = true;
        },
        () => {
          Debug.Log.Error( "イベントロゴの読み取りエラー" );
          isComplete = true;
        }
          );
      // Both callbacks set isComplete, so this loop waits until loading finishes or fails.
      while( true ) {
        if( isComplete ) {
          break;
        }

        yield return null;
      }

      // Only x and y take the scale factor; z stays 1.
      transform.localScale = new Vector3( scale, scale, 1 );


      // Set once loading ends either way, so true does not mean the logo loaded.
      IsInitiazed_ = true;
    }

    public void SetAlpha( float alpha )
    {
      label_.alpha = alpha;
      texture_.alpha = alpha;
    }
  }
}
