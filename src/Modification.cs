/*
 * Drives one row of upgrade buttons for a single disease track, chosen by id and isVirus, whose
 * bought count lives in the shared StaticData progress arrays. Awake gathers the child images and
 * buttons and wires the row to its parent DiseaseWindow, so Parent must already be assigned by
 * then. A click stores the clicked index and forwards it to the parent. When the parent reports a
 * change on another row, this row drops its selection and redraws. When the parent reports a
 * purchase, every row redraws from the progress arrays, which Progress increments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Modification : MonoBehaviour
{

    public int id;
    public bool isVirus;
    private int _nowIdModifi = -1;

    private List<Image> images;
    private List<Button> buttons;

    public DiseaseWindow Parent;

    private void Awake()
    {
        images = GetComponentsInChildren<Image>().ToList();
        // buttons is built from images in the same order, so buttons[i] belongs to images[i].
        buttons = images.Select(x => x.transform.GetComponent<Button>()).ToList();

       Parent.ModifiChangedEvent += ModifiChanged;
        Parent.ModifiBoughtEvent += Refresh;
        ModifiChange += Parent.ModifiChange;
    }

    public event ModificationButtonEvent ModifiChange;
    private void Start()
    {
        Refresh();
    }

    void ButtonClicked(ButtonModification BM)
    {
        _nowIdModifi = BM.index;
        if (ModifiChange != null)
            ModifiChange(this, BM);

    }
    void Refresh()
    {
        int i = 0;

        // p[id] is how many steps of this track are bought.
        int[] p = isVirus ? StaticData.VirusProgress : StaticData.AntidotProgress;

        foreach (Image im in images)
        {
            ButtonModification BM = im.GetComponent<ButtonModification>();
            BM.index = i;
            // Removing before adding keeps repeated Refresh calls from stacking the same handler.
            BM.OnClickButton -= ButtonClicked;
            BM.OnClickButton += ButtonClicked;
            // With p[id] = 2, images 0 and 1 are opaque and locked, image 2 is half-transparent
            // and clickable, and later images are hidden and locked.
            if (i < p[id])
            {
                Color cColor = im.color;
                im.color = new Color(cColor.r, cColor.g, cColor.b, 1f);
                buttons[i].enabled = false;
            }
            else
            {
                if (i <= p[id])
                {

                    Color cColor = im.color;
                    im.color = new Color(cColor.r, cColor.g, cColor.b, 0.5f);
                    buttons[i].enabled = true;
                }
                else
                {
                    Color cColor = im.color;
                    im.color = new Color(cColor.r, cColor.g, cColor.b, 0f);
                    buttons[i].enabled = false;
                }
            }
            i++;
        }
    }

    void ModifiChanged(int Modifi)
    {
        if (Modifi != id)
        {
            _nowIdModifi = -1;
            Refresh();
        }
    }
    public int nowIdModifi
    {
        get
        {
            return _nowIdModifi;
        }
    }

    public bool Progress()
    {
        int[] pro = isVirus ? StaticData.VirusProgress : StaticData.AntidotProgress;
        // Progress caps at 3. With pro[id] = 1 it becomes 2, and the selection becomes index 1,
        // the step just bought.
        if (pro[id] < 3)
        {
            pro[id]++;
            _nowIdModifi = pro[id] - 1;
            return true;
        }
        else
            return false;
    }

    public override string ToString()
    {
        // For a virus row with id 2 this gives "modVirus2". ToStringNowModifi appends "id" and the
        // selection, as in "modVirus2id1".
        return "mod" + (isVirus ? "Virus" : "Antidot") + id.ToString();
    }

    public string ToStringNowModifi()
    {
        return this.ToString() + "id" + nowIdModifi;
    }
}
