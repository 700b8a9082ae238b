/*
 * Drives a paged dialog and quiz panel from per-language JSON scripts. beginConversation pauses
 * the game, resets the counters, takes the page array for the stored language and shows a page
 * through loadPage. Each page is either a text page with Next or custom OK/Cancel buttons, or a
 * four-answer question whose answers are shuffled; the JSON "answerA" text is always the correct
 * one. answer() and the button handlers move the page index through next(). A page flagged
 * needsResponse makes the following text page fill in the score and award gems. finishConversation
 * records the conversation as seen, unpauses the game and sends "endConversation" back to the
 * caller.
 */
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class DialogController : MonoBehaviour {

    /// <summary>
    /// Indexed by conversation id in beginConversation. Each asset's text must parse to an object
    /// keyed by language name, whose values are arrays of page objects.
    /// </summary>
    public TextAsset[] _JsonFiles;

    public GameObject _DialogPanel;

    public GameObject _QuestionLayout;
    public GameObject _TextLayout;

    public GameObject _TextContainer;
    public GameObject _QuestionContainer;

    public GameObject _AnswerContainerA;
    public GameObject _AnswerContainerB;
    public GameObject _AnswerContainerC;
    public GameObject _AnswerContainerD;

    public GameObject _ButtonNext;

    public GameObject _CustomOK;
    public GameObject _CustomCancel;
    public GameObject _CloseButton;

    public GameObject _QuestionImageObject;
    public GameObject _DialogImageObject;

    public AudioSource soundCorrect;
    public AudioSource soundIncorrect;

    /// <summary>
    /// Receives the "endConversation" SendMessage when the panel closes; replaced on every
    /// beginConversation.
    /// </summary>
    GameObject _caller;
    Image _Image;

    Image _DialogImage;
    Image _QuestionImage;

    GameController _GameController;

    Text _AnswerTextA;
    Text _AnswerTextB;
    Text _AnswerTextC;
    Text _AnswerTextD;

    Text _CustomOkText;
    Text _CustomCancelText;

    Text _QuestionText;
    Text _DialogText;

    private string _Language;
    bool _SeenBefore;
    bool _QuizPlayed;

    JSONNode _Conversation;
    int _ConversationID;
    int _PageNumber;
    /// <summary>
    /// Button slot 0–3 (A–D) that currently shows the JSON "answerA" text; recomputed after each
    /// shuffle in loadPage.
    /// </summary>
    int _CorrectAnswerId;

    int _CorrectAnswers;
    int _Questions;
    float _QuizReward;

    bool _QuizStarted;
    /// <summary>
    /// Copied from needsResponse at the end of loadPage, so while a page is showing it describes
    /// that page, and during the next loadPage it describes the previous one.
    /// </summary>
    bool _ShowResult;
    bool _EndConversation;
    /// <summary>
    /// When set, next() adds one more page after loading. The page just shown is kept and the one
    /// after it is jumped over on the next advance.
    /// </summary>
    bool _SkipOnePage;

    DragonController _dragonController;

    // Use this for initialization
    void Start () {
        if (GameObject.Find("Dragon") != null) {
            _dragonController = GameObject.Find("Dragon").GetComponent<DragonController>();
        }

        _CustomOkText = GameObject.Find("CustomOkText").GetComponent<Text>();
        _CustomCancelText = GameObject.Find("CustomCancelText").GetComponent<Text>();

        _QuestionLayout.SetActive(false);
        _TextLayout.SetActive(false);
        _DialogPanel.SetActive(false);
        
        _DialogText = _TextContainer.GetComponent<Text>();
        _QuestionText = _QuestionContainer.GetComponent<Text>();

        _AnswerTextA = _AnswerContainerA.GetComponent<Text>();
        _AnswerTextB = _AnswerContainerB.GetComponent<Text>();
        _AnswerTextC = _AnswerContainerC.GetComponent<Text>();
        _AnswerTextD = _AnswerContainerD.GetComponent<Text>();

        if (GameObject.Find("GameController") != null) {
            _GameController = GameObject.Find("GameController").GetComponent<GameController>();
        }

        // An unset key yields an empty string, which falls back to the "English" section of each
        // script.
        _Language = PlayerPrefs.GetString("Language");

        if (_Language == string.Empty) {
            Debug.Log("No Language found, switching to default English");
            _Language = "English";
        }

        _QuestionImage = _QuestionImageObject.GetComponent<Image>();
        _DialogImage = _DialogImageObject.GetComponent<Image>();

        // Starts conversation 8 once, only when key "dialogShown24" is 1 and FirstControl is still
        // 0. Setting FirstControl stops a repeat. This controller is its own caller here, so its
        // endConversation receives the closing message.
        if (PlayerPrefs.GetInt("FirstControl") == 0 && PlayerPrefs.GetInt("dialogShown" + 24) == 1) {
            beginConversation(8, gameObject, false);
            PlayerPrefs.SetInt("FirstControl", 1);
        }
    }

    // Is called from the external GameObject when the game object is clicked (or triggered somehow)
    // The "caller" is the GameObject that called this method (sends an remote message back to him when the conversation is over)
    public void beginConversation(int id, GameObject caller, bool canBeClosed) {
        Debug.Log("Starting conversation " + id);
        _CloseButton.SetActive(canBeClosed);
        _caller = caller;
        _ConversationID = id;

        if(_GameController != null) {
            _GameController.setPaused(true);
        }

        // Clears scoring and flags so quiz state from an earlier conversation does not carry over.
        _PageNumber = 0;
        _CorrectAnswers = 0;
        _Questions = 0;
        _QuizReward = 0;
        _QuizStarted = false;
        _SeenBefore = false;
        _QuizPlayed = false;
        _EndConversation = false;

        // The whole file is parsed on every start; an id outside _JsonFiles throws
        // IndexOutOfRangeException.
        JSONNode json = JSON.Parse(_JsonFiles[id].text);

        _Conversation = json[_Language];

        if(PlayerPrefs.GetInt("quizSeen_" + id.ToString()) == 1) {
            _SeenBefore = true;
        }

        // Once this conversation's quiz result has been shown, no page is displayed. The dialog
        // closes at once and the caller receives false, because _EndConversation was just reset.
        if (PlayerPrefs.GetInt("quizPlayed_" + _ConversationID.ToString()) == 1) {
            _QuizPlayed = true;
        }

        if (_SeenBefore) {
            _PageNumber = 0;
        }

        if (_QuizPlayed) {
            finishConversation();
        } else {
            loadPage();
        }
        
    }

    /// <summary>
    /// Empty receiver for the message sent when this controller is its own caller (see Start).
    /// </summary>
    public void endConversation(bool isFinished) {
        
    }

    public void finishConversation() {
        Debug.Log("Ending conversation " + _ConversationID);

        // Stored on every close, including Cancel; beginConversation reads it back into
        // _SeenBefore.
        PlayerPrefs.SetInt("quizSeen_" + _ConversationID.ToString(), 1);
        
        if (_GameController != null) {
            _GameController.setPaused(false);
        }

        _DialogPanel.SetActive(false);

        // SendMessage calls endConversation(bool) on the caller's components, passing whether the
        // last page was flagged endConversation.
        _caller.SendMessage("endConversation", _EndConversation);
    }

    public void next() {
        // On a page flagged endConversation, Next closes the dialog instead of advancing.
        if (!_EndConversation) {
            _PageNumber++;
            loadPage();
            if (_SkipOnePage) {
                _PageNumber++;
                _SkipOnePage = false;
            }
        } else {
            finishConversation();
        }
    }

    public void answer(int a) {
        
        // Correct when the pressed slot is the one showing answerA.
        if(a == _CorrectAnswerId) {
            _CorrectAnswers++;
            soundCorrect.Play();

            // Example with the question at page 4 and needsResponse set: a right answer loads page
            // 5, then the index jumps to 6, so the next advance shows page 7.
            if (_ShowResult) {
                _SkipOnePage = true;
            }
        } else {
            // Outside a quiz, a wrong answer on a needsResponse page moves the index to 5, so
            // next() loads page 6. Pages 5 and 6 thus act as the right and wrong follow-ups.
            if (_ShowResult && !_QuizStarted) {
                _PageNumber++;
            }
            soundIncorrect.Play();
        }

        // Counts every answered question; together with _CorrectAnswers it scales the quiz reward.
        _Questions++;

        next();
    }

    private void loadPage() {
        _QuestionLayout.SetActive(false);
        _TextLayout.SetActive(false);
        JSONNode item = _Conversation[_PageNumber];


        string imagePath = "DialogImages/" + item["imageName"].Value;

        bool isQuestion = item["isQuestion"].AsBool;
        bool needsResponse = item["needsResponse"].AsBool;

        if (isQuestion) {

            // The path is relative to a Resources folder.
            _QuestionImage.sprite = Resources.Load(imagePath, typeof(Sprite)) as Sprite;

            _QuestionText.text = item["text"].Value;

            string[] answers = new string[] {
                item["answerA"].Value,
                item["answerB"].Value,
                item["answerC"].Value,
                item["answerD"].Value
            };

            int[] answerOrder = new int[] {
                0, 1, 2, 3
            };
            // Shuffles slot positions rather than the texts, so answerOrder[slot] gives the JSON
            // index shown in that slot.
            shuffle(answerOrder);

            _AnswerTextA.text = answers[answerOrder[0]];
            _AnswerTextB.text = answers[answerOrder[1]];
            _AnswerTextC.text = answers[answerOrder[2]];
            _AnswerTextD.text = answers[answerOrder[3]];

            // Finds the slot holding JSON index 0. Example: order {2,0,3,1} puts answerA in slot 1
            // (B).
            for (int i = 0; i < 4; i++) {
                if (answerOrder[i] == 0) {
                    _CorrectAnswerId = i;
                }
            }

            // Counters are reset while the opening question is shown, before it is answered, so
            // that question is counted.
            if (item["beginQuiz"].AsBool) {
                _CorrectAnswers = 0;
                _Questions = 0;

                _QuizStarted = true;
                _QuizPlayed = true;
            } else {

                if (_QuizStarted) {
                    // The last quiz question stores the reward and forces needsResponse, so the
                    // following text page shows the result.
                    if(item["endQuiz"].AsBool) {
                        _QuizReward = item["quizReward"].AsInt;

                        needsResponse = true;

                        
                    }
                }
            }

            _QuestionLayout.SetActive(true);
        } else {


            _DialogImage.sprite = Resources.Load(imagePath, typeof(Sprite)) as Sprite;

            // A Next-only page hides both custom buttons; otherwise each custom button is shown
            // with its own label or hidden.
            if (item["nextVisible"].AsBool) {
                _CustomCancel.SetActive(false);
                _CustomOK.SetActive(false);
                _ButtonNext.SetActive(true);
            } else {
                _ButtonNext.SetActive(false);

                if (item["customOkVisible"].AsBool) { 
                    _CustomOK.SetActive(true);
                    _CustomOkText.text = item["customOkText"].Value;
                } else {
                    _CustomOK.SetActive(false);
                }

                if (item["customCancelVisible"].AsBool) {
                    _CustomCancel.SetActive(true);
                    _CustomCancelText.text = item["customCancelText"].Value;
                } else {
                    _CustomCancel.SetActive(false);
                }
            }

            string text = item["text"].Value;

            // True when the previous page had needsResponse, so this text page reports the score.
            if (_ShowResult) {

                string gemWord = " Gems!";

                // With no answered questions, the %result% and %amount% placeholders stay in the
                // text and no gems are given.
                if (_Questions > 0) {
                    // Reward scaled by the share answered right and truncated. Example: reward 10
                    // with 3 of 4 right gives 10 * 0.75 = 7.5, shown as 7 Gems.
                    int amount = (int)(_QuizReward * ((float)_CorrectAnswers / (float)_Questions));

                    if (amount == 1) {
                        gemWord = " Gem!";
                    }

                    string plural = "questions";

                    if (_CorrectAnswers == 1) {
                        plural = "question";
                    }

                    text = text.Replace("%result%", _CorrectAnswers.ToString() + " " + plural + " right!");
                    text = text.Replace("%amount%", amount.ToString() + gemWord);

                    if (amount > 0) {
                        _dragonController.addGems(amount);
                    }

                    amount = 0;
                    // Only a quiz result sets quizPlayed, which makes later beginConversation
                    // calls for this id close at once.
                    if (_QuizStarted) {
                        PlayerPrefs.SetInt("quizPlayed_" + _ConversationID.ToString(), 1);
                    }
                }

                _QuizStarted = false;
            }

            _DialogText.text = text;
            // Read after the result text, so it governs what the next button press does.
            _EndConversation = item["endConversation"].AsBool;
            _TextLayout.SetActive(true);
            
        }

        // Kept for the next loadPage, which treats it as the previous page's flag.
        _ShowResult = needsResponse;

        _DialogPanel.SetActive(true);
    }

    /* Start - Button click Events */
    public void OkPressed() {
        if (!_EndConversation) {
            next();
        } else {
            finishConversation();
        }
    }

    public void CancelPressed() {
        if (!_EndConversation) {
            next();
        } else {
            // Clearing the flag makes a Cancel on a closing page report false to the caller.
            _EndConversation = false;
            finishConversation();
        }
    }
    /* End - Button click Events */

    private void shuffle(int[] answers) {
        // Integer Random.Range excludes its upper bound, so r is in [i, Length-1]. Swapping with a
        // position at or after i (Fisher–Yates) gives each order equal chance.
        for(int i = 0; i < answers.Length; i++) {
            int tmp = answers[i];

            int r = Random.Range(i, answers.Length);

            answers[i] = answers[r];
            answers[r] = tmp;
        }
    }
}
