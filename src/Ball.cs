/*
 * Tracks a ball from landing to scoring and draws the result pop-up. When the ball touches the
 * object named Terrain or enters a zone named 500, 1000, 2000 or 3000, the code raises its drag,
 * records the zone and sets stap. Update then waits for the ball to nearly stop, adds that zone's
 * points to Global.score and sets regenerate. OnGUI draws one growing pop-up chosen by ishole or
 * the is500 to ismiss flags. SmoothFollow reads and clears the static thapa flag, and entering the
 * hole nulls the SmoothFollow and SmoothLookAt targets.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class Ball : MonoBehaviour
    {
        [NonSerialized]
        public static bool wind;
        [NonSerialized]
        public static bool regenerate;
        /// <summary>
        /// fh, thousand, twothousand and threethousand mark that a zone's time bonus was granted;
        /// once any of them is set, no zone passes the bonus guard in OnTriggerEnter again.
        /// </summary>
        private bool fh;
        private bool thousand;
        private bool twothousand;
        private bool threethousand;
        private bool fivehun;
        private bool oneth;
        private bool twoth;
        private bool threeth;
        [NonSerialized]
        public static bool stap;
        [NonSerialized]
        public static bool thapa;
        /// <summary>
        /// Pop-up flags; OnGUI checks ishole first, then is500, is1000, is2000, is3000 and ismiss,
        /// and draws only the first that is set.
        /// </summary>
        private bool is500;
        private bool is1000;
        private bool is2000;
        private bool is3000;
        private bool ismiss;
        private bool ishole;
        private float popup_progress;
        private float popup_width;
        private float popup_height;
        /// <summary>
        /// Reference resolution; OnGUI lays out in 800 by 1280 units and scales that to the real
        /// screen.
        /// </summary>
        private float native_width;
        private float native_height;
        public Texture fh_mat;
        public Texture ot_mat;
        public Texture tt_mat;
        public Texture th_mat;
        public Texture p500;
        public Texture p1000;
        public Texture p2000;
        public Texture p3000;
        public Texture oops;
        public Texture wonderful;
        public Material mat;
        public AudioClip piano1;
        public AudioClip piano2;
        public AudioClip piano3;
        public AudioClip piano4;
        public AudioClip hole_sound;
        public AudioClip misoops;
        public Ball() {
            native_width = 800;
            native_height = 1280;
        }
        /// <summary>
        /// The flags are static, so they would otherwise carry over from a previous instance.
        /// </summary>
        public virtual void Start() {
            wind = false;
            thapa = false;
            stap = false;
        }
        /// <summary>
        /// Scores only while stap is set and speed has dropped under 0.05. Every branch that sets a
        /// zone flag clears the other three, so only the last zone entered scores. For example, if
        /// the ball enters 1000 and then 2000 before stopping, only twoth is set and 2000 points
        /// are added.
        /// </summary>
        public virtual void Update() {
            if (!(this.rigidbody.velocity.magnitude >= 0.05f) && stap) {
                // Clearing stap stops the scoring from repeating on later frames, and the drag
                // raised at contact goes back to zero.
                stap = false;
                this.rigidbody.drag = 0;
                this.rigidbody.angularDrag = 0;
                if (threeth) {
                    Global.score += 3000;
                    is3000 = true;
                }
                else if (twoth) {
                    Global.score += 2000;
                    is2000 = true;
                }
                else if (oneth) {
                    Global.score += 1000;
                    is1000 = true;
                }
                else if (fivehun) {
                    Global.score += 500;
                    is500 = true;
                }
                else if (thapa) {
                    ismiss = true;
                    // GetInt returns 0 for a missing key, so sound plays unless the preference was
                    // stored as nonzero.
                    if (PlayerPrefs.GetInt("sound") == 0) this.audio.PlayOneShot(misoops);
                }
                regenerate = true;
            }
        }
        /// <summary>
        /// On ground contact, sets thapa and stap so that Update scores when the ball settles,
        /// raises drag to stop the ball quickly, and clears every zone flag, so touching Terrain
        /// after a zone discards that zone.
        /// </summary>
        public virtual void OnCollisionEnter(Collision collision) {
            if (collision.gameObject.name == "Terrain") {
                thapa = true;
                stap = true;
                this.rigidbody.drag = 0.5f;
                this.rigidbody.angularDrag = 500;
                gm_Controller.tilt = false;
                wind = false;
                fivehun = false;
                oneth = false;
                twoth = false;
                threeth = false;
            }
        }
        /// <summary>
        /// On hole entry, adds 5000 at once instead of waiting for Update and sets all four bonus
        /// flags so no zone grants time afterwards. It clears stap so Update adds nothing more,
        /// then stops the ball. ishole keeps this from repeating.
        /// </summary>
        public virtual void OnTriggerEnter(Collider other) {
            if (other.gameObject.name == "hole" && !ishole) {
                SmoothFollow.target = null;
                SmoothLookAt.target = null;
                ishole = true;
                regenerate = true;
                stap = false;
                if (PlayerPrefs.GetInt("sound") == 0) this.audio.PlayOneShot(hole_sound);
                fivehun = false;
                oneth = false;
                twoth = false;
                threeth = false;
                fh = true;
                thousand = true;
                twothousand = true;
                threethousand = true;
                Global.score += 5000;
                gm_Controller.tilt = false;
                this.gameObject.GetComponent<Collider>().isTrigger = true;
                this.rigidbody.velocity = Vector3.zero;
                this.rigidbody.angularVelocity = Vector3.zero;
            }
            // The bonus guard reads thapa before the block below clears it. A zone adds 5, 10, 15
            // or 20 to gm_Controller.rem_time only if no bonus was granted yet and thapa is clear.
            // For example, if the ball hits Terrain and then rolls into 500, the guard fails, but
            // stap is still set from the collision, so Update still scores 500.
            if (other.gameObject.name == "500" && !fh && !thousand && !twothousand && !threethousand && !thapa) {
                fh = true;
                stap = true;
                gm_Controller.rem_time += 5;
            }
            else if (other.gameObject.name == "1000" && !fh && !thousand && !twothousand && !threethousand && !thapa) {
                thousand = true;
                stap = true;
                gm_Controller.rem_time += 10;
            }
            else if (other.gameObject.name == "2000" && !fh && !thousand && !twothousand && !threethousand && !thapa) {
                twothousand = true;
                stap = true;
                gm_Controller.rem_time += 15;
            }
            else if (other.gameObject.name == "3000" && !fh && !thousand && !twothousand && !threethousand && !thapa) {
                threethousand = true;
                stap = true;
                gm_Controller.rem_time += 20;
            }
            // Runs on every zone entry, bonus or not: plays the zone's note, puts its texture on
            // mat, makes it the only recorded zone, clears thapa so the stop is not a miss, and
            // raises drag as ground contact does.
            if (other.gameObject.name == "500") {
                if (PlayerPrefs.GetInt("sound") == 0) this.audio.PlayOneShot(piano1);
                mat.mainTexture = fh_mat;
                fivehun = true;
                oneth = false;
                twoth = false;
                threeth = false;
                thapa = false;
                gm_Controller.tilt = false;
                this.rigidbody.drag = 0.5f;
                this.rigidbody.angularDrag = 500;
            }
            else if (other.gameObject.name == "1000") {
                if (PlayerPrefs.GetInt("sound") == 0) this.audio.PlayOneShot(piano2);
                mat.mainTexture = ot_mat;
                fivehun = false;
                oneth = true;
                twoth = false;
                threeth = false;
                thapa = false;
                gm_Controller.tilt = false;
                this.rigidbody.drag = 0.5f;
                this.rigidbody.angularDrag = 500;
            }
            else if (other.gameObject.name == "2000") {
                if (PlayerPrefs.GetInt("sound") == 0) this.audio.PlayOneShot(piano3);
                mat.mainTexture = tt_mat;
                fivehun = false;
                oneth = false;
                twoth = true;
                threeth = false;
                thapa = false;
                gm_Controller.tilt = false;
                this.rigidbody.drag = 0.5f;
                this.rigidbody.angularDrag = 500;
            }
            else if (other.gameObject.name == "3000") {
                if (PlayerPrefs.GetInt("sound") == 0) this.audio.PlayOneShot(piano4);
                mat.mainTexture = th_mat;
                fivehun = false;
                oneth = false;
                twoth = false;
                threeth = true;
                thapa = false;
                gm_Controller.tilt = false;
                this.rigidbody.drag = 0.5f;
                this.rigidbody.angularDrag = 500;
            }
        }
        public virtual void OnGUI() {
            // For example, a 400 by 640 screen gives a scale of 0.5 both ways, so every rect below
            // stays in native units.
            float scaleWidth = Screen.width/native_width;
            float scaleHeight = Screen.height/native_height;
            GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(scaleWidth, scaleHeight, 1));
            // Each pop-up is centred on (400, 640) native. For example, a 256-wide texture at
            // progress 0.5 is 128 wide, with its left edge at 336.
            if (ishole) {
                Debug.Log("Hole");
                // popup_progress grows by half the frame time, so the pop-up grows from nothing to
                // full texture size in about two seconds; Lerp clamps it there.
                popup_progress += Time.deltaTime/2;
                popup_width = Mathf.Lerp(0, wonderful.width, popup_progress);
                popup_height = Mathf.Lerp(0, wonderful.height, popup_progress);
                GUI.DrawTexture(new Rect(native_width/2 - popup_width/2, native_height/2 - popup_height/2, popup_width, popup_height), wonderful);
            }
            else if (is500) {
                Debug.Log("500");
                popup_progress += Time.deltaTime/2;
                popup_width = Mathf.Lerp(0, p500.width, popup_progress);
                popup_height = Mathf.Lerp(0, p500.height, popup_progress);
                GUI.DrawTexture(new Rect(native_width/2 - popup_width/2, native_height/2 - popup_height/2, popup_width, popup_height), p500);
            }
            else if (is1000) {
                Debug.Log("1000");
                popup_progress += Time.deltaTime/2;
                popup_width = Mathf.Lerp(0, p1000.width, popup_progress);
                popup_height = Mathf.Lerp(0, p1000.height, popup_progress);
                GUI.DrawTexture(new Rect(native_width/2 - popup_width/2, native_height/2 - popup_height/2, popup_width, popup_height), p1000);
            }
            else if (is2000) {
                Debug.Log("2000");
                popup_progress += Time.deltaTime/2;
                popup_width = Mathf.Lerp(0, p2000.width, popup_progress);
                popup_height = Mathf.Lerp(0, p2000.height, popup_progress);
                GUI.DrawTexture(new Rect(native_width/2 - popup_width/2, native_height/2 - popup_height/2, popup_width, popup_height), p2000);
            }
            else if (is3000) {
                Debug.Log("3000");
                popup_progress += Time.deltaTime/2;
                popup_width = Mathf.Lerp(0, p3000.width, popup_progress);
                popup_height = Mathf.Lerp(0, p3000.height, popup_progress);
                GUI.DrawTexture(new Rect(native_width/2 - popup_width/2, native_height/2 - popup_height/2, popup_width, popup_height), p3000);
            }
            else if (ismiss) {
                Debug.Log("Missed");
                popup_progress += Time.deltaTime/2;
                popup_width = Mathf.Lerp(0, oops.width, popup_progress);
                popup_height = Mathf.Lerp(0, oops.height, popup_progress);
                GUI.DrawTexture(new Rect(native_width/2 - popup_width/2, native_height/2 - popup_height/2, popup_width, popup_height), oops);
            }
        }
    }
