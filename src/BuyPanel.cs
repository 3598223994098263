/*
 * Each frame this panel polls the shop's selected item, shows that item's price when the selection
 * changes, slides to the x in setBuyPanel_pos, and moves off to x = -15 when nothing is selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPanel : MonoBehaviour {

    public static BuyPanel instance;

    [SerializeField] Text price_text;

    public Vector3 setBuyPanel_pos;
    RectTransform buyPanel;

    int ID = -1; // the selected item, as Shop.buyID
    void Awake() {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        ID = Shop.instance.buyID;
        buyPanel = gameObject.GetComponent<RectTransform> ();
    }

    // Update is called once per frame
    void Update () {
        // The text is rewritten only when the selection changes, and IDs outside 1–4 leave the old
        // price showing.
        if (Shop.instance.buyID != ID) {
            ID = Shop.instance.buyID;
            if (ID == 1)
                price_text.text = "" + Shop.instance.price_Ice;
            else if (ID == 2)
                price_text.text = "" + Shop.instance.price_Dynamite;
            else if (ID == 3)
                price_text.text = "" + Shop.instance.price_Strength;
            else if (ID == 4)
                price_text.text = "" + Shop.instance.price_Clock;
        }

        // An x of 0 counts as no target, so the panel is not moved.
        if (setBuyPanel_pos.x != buyPanel.position.x && setBuyPanel_pos.x != 0)
            buyPanel.position = new Vector3 (setBuyPanel_pos.x, buyPanel.position.y, buyPanel.position.z);

        // This runs after the move above, so when nothing is selected, x = -15 wins in that frame.
        if (ID == -1)
            buyPanel.position = new Vector3 (-15, buyPanel.position.y, buyPanel.position.z);
    }
}
