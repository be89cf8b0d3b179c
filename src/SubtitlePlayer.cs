/*
 * Shows each subtitle entry for the current scene in this tk2d text mesh during its own time
 * window.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Xml.Linq;

public class SubtitlePlayer : MonoBehaviour {
    public void LoadSubtitles() {
        var qrySubs =
            from subs in TAMCXML.subtitleSheet.Descendants("subtitle")
            select new {
                subName = subs.Attribute("name").Value,
                subStart = System.Convert.ToSingle(subs.Attribute("starttime").Value), 
                subEnd = System.Convert.ToSingle(subs.Attribute("endtime").Value),
                subText = subs.Value
            };

        // The query runs here, so a missing name, starttime or endtime attribute throws during
        // this loop.
        foreach (var sub in qrySubs) {
            if (sub.subName == Application.loadedLevelName) {
                StartCoroutine(DisplaySubtitle(sub.subStart, sub.subEnd, sub.subText));
            }
        }
    }

    private IEnumerator DisplaySubtitle(float sTime, float eTime, string subText) {
        // Each entry appears 0.3 s late and stays for end minus start seconds. For example, start
        // 2 and end 5 show the text from 2.3 s to 5.3 s.
        yield return new WaitForSeconds(sTime + 0.3f);
        this.gameObject.GetComponent<tk2dTextMesh>().text = subText;
        yield return new WaitForSeconds(eTime - sTime);
        this.gameObject.GetComponent<tk2dTextMesh>().text = "";
    }
}
