/*
 * Provides an iterator that, each frame for the given duration, moves this object's local position
 * to a random offset within plus or minus strenght on x and y. When the duration ends, it sets the
 * position recorded at the start.
 */
using UnityEngine;
using System.Collections;

public class ShakeCamera : MonoBehaviour {

	public IEnumerable Shake (float duration, float strenght) {

		Vector3 originalPos = transform.localPosition;

		float elapsed = 0.0f;

		while (elapsed < duration) {

			float x = Random.Range(-1f, 1f) * strenght;
            float y = Random.Range(-1f, 1f) * strenght;
            transform.localPosition = new Vector3(x, y, originalPos.z);

            elapsed += Time.deltaTime;

			yield return null;
		}
        transform.localPosition = originalPos;
    }
}
