using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace FoodCrush
{
    /// <summary>
    /// A food on the board. Its prefab fixes the type; the sprite is one of its sprites, picked at
    /// random.
    /// </summary>
    public class FoodTile : MonoBehaviour
    {
        const float SHAKE_ANGLE = 15f;
        const float SHAKE_DURATION = 0.1f;

        public FoodType type;
        /// <summary>
        /// The tile's cell in GameMechanics' grid, kept in step with the grid on every move.
        /// </summary>
        public Vector2i position;

        [SerializeField] private List<Sprite> sprites;
        [SerializeField] private SpriteRenderer spriteRenderer;

        public void SetPosition(Vector2i p)
        {
            position = p;
        }

        /// <summary>
        /// Moves the tile in the world; its grid cell is left as it is.
        /// </summary>
        public void SetPosition(Vector3 p)
        {
            transform.position = p;
        }

        /// <summary>
        /// Shows one of the sprites at random; nothing changes when there is none.
        /// </summary>
        public void RandomizeSprite()
        {
            if (sprites == null || sprites.Count == 0)
            {
                return;
            }

            spriteRenderer.sprite = sprites[Random.Range(0, sprites.Count)];
        }

        /// <summary>
        /// A short tilt and back, as a hint that this tile can be swapped.
        /// </summary>
        public void Shake()
        {
            transform.DORotate(new Vector3(0, 0, SHAKE_ANGLE), SHAKE_DURATION);
            StartCoroutine(ShakeBack());
        }

        IEnumerator ShakeBack()
        {
            yield return new WaitForSeconds(SHAKE_DURATION);
            transform.DORotate(Vector3.zero, SHAKE_DURATION);
        }

        /// <summary>
        /// Ends the tile's running tweens.
        /// </summary>
        public void StopAnimation()
        {
            transform.DOKill();
        }

        /// <summary>
        /// Unity's message for a press on the tile: the swipe starts from it, in the game and in
        /// the tutorial.
        /// </summary>
        public void OnMouseDown()
        {
            LevelManager.lastFoodClicked = this;
            TutorialControler.lastFoodClicked = this;
        }
    }
}
