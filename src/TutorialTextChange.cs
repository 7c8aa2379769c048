/*
 * Pages through a tutorial whose pages sit under one child object per language, each holding its
 * pages as ordered children. Start counts the pages of the first language. NextPage and PrevPage
 * then deactivate the current page and activate its neighbour in the selected language, refresh
 * the page label and the page number stored on MainScript, and switch extra panels tied to
 * particular pages. ChangeLanguage keeps the page index and swaps only the language.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialTextChange : MonoBehaviour {
    public GameObject MainScriptHolder;
    public GameObject Content;
    public GameObject PageOfPage;
    public List<string> Languages;
    public GameObject ProcessDataExplanation;
    public GameObject SwitchingModePanel;
    public GameObject ModeSingle;
    public GameObject ModeTwo;
    public GameObject ModeWindowed;
    public GameObject TimerModesPanel;
    public GameObject TOn;
    public GameObject TOff;
    public GameObject TOnAndTOff;
    public GameObject LeadingEdge;
    public GameObject TrailingEdge;

    /// <summary>
    /// Child index of the active language under this object; starts at 0.
    /// </summary>
    int SelectedLanguage;

    int NumberOfPages;
    /// <summary>
    /// Zero-based index of the visible page; it is shown and stored one higher.
    /// </summary>
    int ActualPage;
    
    void Start () {
        // Only the first language's children are counted, so every language needs at least that
        // many pages for the indexes below to exist.
        foreach (Transform child in transform.GetChild(0))
            NumberOfPages++;

        UpdatePageOfPage();
        // At page 0 no special case matches, so the extra panels keep their Inspector state until
        // a special page is reached.
        SpecialsHideShow();
    }

    void UpdatePageOfPage()
    {
        PageOfPage.GetComponent<Text>().text = "Page " + (ActualPage + 1) + " of " + NumberOfPages;
        MainScriptHolder.GetComponent<MainScript>().TutorialTextActualPage = ActualPage + 1;
    }
    void PlayActionHideShow()
    {
    }

    /// <summary>
    /// Cases use zero-based indexes, so page 6 is shown as page 7. Each panel is shown on its own
    /// pages and hidden on the pages just before and after that run, so stepping out in either
    /// direction hides it. Inner pages such as 14 rely on the panel already being active from 13 or
    /// 15.
    /// </summary>
    void SpecialsHideShow() { 
        if (ActualPage == 6) ProcessDataExplanation.SetActive(false);
        if (ActualPage == 7) ProcessDataExplanation.SetActive(true);
        if (ActualPage == 8) ProcessDataExplanation.SetActive(false);

        if (ActualPage == 12) SwitchingModePanel.SetActive(false);
        if (ActualPage == 13)
        {
            ModeSingle.SetActive(true);
            ModeTwo.SetActive(false);
            ModeWindowed.SetActive(false);
            SwitchingModePanel.SetActive(true);
        }
        if (ActualPage == 14)
        {
            ModeSingle.SetActive(false);
            ModeTwo.SetActive(true);
            ModeWindowed.SetActive(false);
        }
        if (ActualPage == 15)
        {
            ModeSingle.SetActive(false);
            ModeTwo.SetActive(false);
            ModeWindowed.SetActive(true);
            SwitchingModePanel.SetActive(true);
        }
        if (ActualPage == 16) SwitchingModePanel.SetActive(false);

        if (ActualPage == 23) TimerModesPanel.SetActive(false);
        if (ActualPage == 24)
        {
            TOn.SetActive(true);
            TOff.SetActive(false);
            TOnAndTOff.SetActive(false);
            LeadingEdge.SetActive(false);
            TrailingEdge.SetActive(false);
            TimerModesPanel.SetActive(true);
        }
        if (ActualPage == 25)
        {
            TOn.SetActive(false);
            TOff.SetActive(true);
            TOnAndTOff.SetActive(false);
            LeadingEdge.SetActive(false);
            TrailingEdge.SetActive(false);
        }
        if (ActualPage == 26)
        {
            TOn.SetActive(false);
            TOff.SetActive(false);
            TOnAndTOff.SetActive(true);
            LeadingEdge.SetActive(false);
            TrailingEdge.SetActive(false);
        }
        if (ActualPage == 27)
        {
            TOn.SetActive(false);
            TOff.SetActive(false);
            TOnAndTOff.SetActive(false);
            LeadingEdge.SetActive(true);
            TrailingEdge.SetActive(false);
        }
        if (ActualPage == 28)
        {
            TOn.SetActive(false);
            TOff.SetActive(false);
            TOnAndTOff.SetActive(false);
            LeadingEdge.SetActive(false);
            TrailingEdge.SetActive(true);
            TimerModesPanel.SetActive(true);
        }
        if (ActualPage == 29) TimerModesPanel.SetActive(false);
    }

    public void NextPage()
    {
        // Stops at the last index, NumberOfPages - 1; past it the call does nothing.
        if (ActualPage < NumberOfPages - 1)
        {
            transform.GetChild(SelectedLanguage).GetChild(ActualPage).gameObject.SetActive(false);
            transform.GetChild(SelectedLanguage).GetChild(ActualPage+1).gameObject.SetActive(true);
            ActualPage++;
            UpdatePageOfPage();
            PlayActionHideShow();
            SpecialsHideShow();
        }
    }

    public void PrevPage() {
        if (ActualPage > 0) {
            transform.GetChild(SelectedLanguage).GetChild(ActualPage).gameObject.SetActive(false);
            transform.GetChild(SelectedLanguage).GetChild(ActualPage - 1).gameObject.SetActive(true);
            ActualPage--;
            UpdatePageOfPage();
            PlayActionHideShow();
            SpecialsHideShow();
        }
    }

    public void ChangeLanguage(int NewSelectedLanguage)
    {
        // The old page is deactivated before the index changes, and the same page index is then
        // shown in the new language. NewSelectedLanguage must be a valid child index with a page
        // at ActualPage.
        transform.GetChild(SelectedLanguage).GetChild(ActualPage).gameObject.SetActive(false);
        SelectedLanguage = NewSelectedLanguage;
        transform.GetChild(SelectedLanguage).GetChild(ActualPage).gameObject.SetActive(true);
    }
    

}
