/*
 * Plays a named clip on an Animation normally, or, when useTimeScale is false, as a coroutine that
 * advances the clip by real elapsed time and samples it each frame, so it keeps moving while the
 * game's time scale is paused or slowed. The caller must run the result with StartCoroutine, since
 * nothing in the body, including Play, runs until the iterator is stepped.
 */
using UnityEngine;
using System.Collections;
 
public static class AnimIgnoreTimeScale
{
   public static IEnumerator Play(this Animation animation,string clipName,bool useTimeScale)
   {
      if (!useTimeScale)
      {
         var _currState = animation[clipName];
         var isPlaying = true;
         float _startTime = 0;
         float _progressTime = 0;
         float _timeAtLastFrame = 0;
         float _timeAtCurrentFrame = 0;
         float deltaTime = 0;
       
         animation.Play(clipName);
         _timeAtLastFrame = Time.realtimeSinceStartup;
               
         while(isPlaying)
         {
            _timeAtCurrentFrame = Time.realtimeSinceStartup;
            deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
            _timeAtLastFrame = _timeAtCurrentFrame;
         
            _progressTime += deltaTime;
            // For example, a 2 s clip after 0.5 s of real time gives normalizedTime 0.25.
            _currState.normalizedTime = _progressTime / _currState.length;
            animation.Sample();
         
            if(_progressTime >= _currState.length)
            {
               if (_currState.wrapMode != WrapMode.Loop)
               {
                  isPlaying = false;
               }
               else
               {
                  // A looping clip restarts at 0, dropping any overshoot past its end.
                  _progressTime = 0.0f;
               }
            }
         
            yield return new WaitForEndOfFrame();
         }
         yield return null;
      }
      else
      {
         animation.Play(clipName);
      }
   }
}
