using System.Collections;
using System.Collections.Generic;
using RALMEREL;
using UnityEngine;

/// <summary>
///     3Dモデルのローダー
/// </summary>
public class Loader : MonoBehaviour {
        /// <summary>
        ///     URL
        /// </summary>
        public string url;
        /// <summary>
        ///     GuiGuiのデータローダー
        /// </summary>
        public RalmeRelClass RalmeRelClass;
        /// <summary>
        ///     GuiGuiのデータモデル
        /// </summary>
        public RalmeRelModel RalmeRelModel = new RalmeRelModel();
        public float pixelSize = 0.0125f;
        public bool debug;

        /// <summary>
        ///     実行
        /// </summary>
        /// <returns></returns>
        private IEnumerator Start()
        {

            // A zero or negative size falls back to the default, so the stored value is always
            // positive.
            if (pixelSize <= 0f)
            {
                pixelSize = 0.0125f;
            }
            // Saved under the key "pixels" before the request starts, so it is set even if the
            // download never completes.
            PlayerPrefs.SetFloat("pixels", pixelSize);
            var www = new WWW(url);
            // Start runs as a coroutine, and this yield waits for the download to finish before
            // the text is parsed.
            yield return www;
            // A failed download is reported, and its text is not parsed.
            if (!string.IsNullOrEmpty(www.error))
            {
                柜柜.Error(www.error);
                yield break;
            }
            LoadRalmeRel(www.text);
        }

        /// <summary>
        /// Public so JSON can be loaded directly, without fetching from the URL.
        /// </summary>
        public void LoadRalmeRel(string json_data) {

            RalmeRelModel.Load(json_data, debug);

        }

}
