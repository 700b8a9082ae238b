using System;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class QuizController : MonoBehaviour {

	public TextAsset _QuizJSON;
	JSONNode _QuizData;
	JSONNode _quiz;

	public GameObject _GameController;
	public GameObject _QuizPanel;

	// CONTAINERS
	public GameObject _QuestionLayout;
	public GameObject _TextLayout;

	// OBJECTS
	public GameObject _TextContainer;
	public GameObject _QuestionContainer;
	public GameObject _AnswerContainerA;
	public GameObject _AnswerContainerB;
	public GameObject _AnswerContainerC;
	public GameObject _AnswerContainerD;
	GameController GC;

	int _sequenceLength;  	//	The amount of dialogue items
	int _sequenceIndex;	  	// 	The current string to display
	int _questionIndex;   	//	The current question
	int _fillerIndex;	   	//	Keep track of how many dialogue items we've read

	int _NumberOfQuestions;
	int _correctAnswers;
	int _correctAnswerID;

	bool quizActive = false;
	

	// Use this for initialization
	void Start () {
		_QuestionLayout.SetActive(false);
		_TextLayout.SetActive(false);
		_QuizPanel.SetActive(false);

		_QuizData = JSON.Parse(_QuizJSON.text);
		// Only the block for the saved language is kept; quiz IDs are looked up inside it.
		_QuizData = _QuizData[PlayerPrefs.GetString("Language")];
		GC = _GameController.GetComponent<GameController>();
	}
	
	public void startQuiz (string id) {
		// Repeated calls while a quiz is open are ignored, so counters and the pause state stay
		// untouched.
		if(!quizActive){		// Only start if no quiz is active
		
		quizActive = true;
		GC.setPaused(true);

			
		_quiz = _QuizData[""+id];		//	Fetch the right JSON object based on the ID

			_sequenceIndex = 0;		//	Make sure to reset these variables
			_questionIndex = 0;
			_fillerIndex = 0;
			_correctAnswers = 0;

		_sequenceLength = _quiz["Sequence"].Count;
		_NumberOfQuestions = _quiz["Questions"].Count;
			
		_QuizPanel.SetActive(true);
		
		// We don't know what the first object will be yet in the sequence, so check
		int firstObject = _quiz["Sequence"][_sequenceIndex].AsInt;
		switch(firstObject){
			case 1:
				_QuestionLayout.SetActive(true);
				_TextLayout.SetActive(false);
				break;
			default:
				_TextLayout.SetActive(true);
				_QuestionLayout.SetActive(false);
				break;
			}
			
		string greeting = _quiz["Hello"];
		// The flag is read before it is set at the end of this method, so the first visit still
		// gets the normal greeting.
		if(PlayerPrefs.GetInt("QuizPlayed" + id) == 1){
			greeting = _quiz["HelloAgain"];
		}
		greeting = greeting.Replace("%Name%", _quiz["Name"]);
		_TextContainer.GetComponent<Text>().text = greeting;
		
		// The greeting occupies sequence slot 0, so the first advanceSequence call reads slot 1;
		// without this bump the greeting slot would be shown again.
		_sequenceIndex++;		// We have to bump this value up. We are going to advance the sequence a bit later on, and the greeting is just part of the sequence
		
		PlayerPrefs.SetInt("QuizPlayed" + id, 1);
		
		}
	}
	
	public void advanceSequence(){
	
	
		// Checked before reading, so the call after the last item closes the panel instead of
		// indexing past the sequence.
		if(_sequenceIndex == _sequenceLength){			//	If we're at the end of the sequence, close the window
				stopQuiz();
		}else{
			
			int type = _quiz["Sequence"][_sequenceIndex].AsInt;

			switch(type){
				case 1:
					_QuestionLayout.SetActive(true);
					_TextLayout.SetActive(false);
					popQuestion();
					break;
				default:
					_TextLayout.SetActive(true);
					_QuestionLayout.SetActive(false);
					popFiller(type);
					break;
			}
			
			_sequenceIndex++;
		}
		
	}
	
	
	void popFiller(int type){
		
		switch(type){
			case 2:
				// Dialogue lines are used in order, separate from the sequence position.
				_TextContainer.GetComponent<Text>().text = _quiz["Dialogue"][_fillerIndex];
				_fillerIndex++;
				break;
			case 3:
				
				string result = _quiz["Result"];

				result = result.Replace("%Correct%", "" + _correctAnswers);
				
				// Success only when every question was answered correctly; zero questions also
				// counts as success.
				if(_correctAnswers == _NumberOfQuestions){
					result = result.Replace("%Result%", _quiz["SuccesResponse"]);
				} else {
					result = result.Replace("%Result%", _quiz["FailResponse"]);
				}
				
				_TextContainer.GetComponent<Text>().text = result;
				break;
			case 4:
				_TextContainer.GetComponent<Text>().text = _quiz["Bye"];
				break;			
			}
		
	}
	
	void popQuestion(){
	
		// Slot 0 of each question entry is the question text; slots 1 to 4 are the answers.
		_QuestionContainer.GetComponent<Text>().text = _quiz["Questions"][_questionIndex][0];
	
		int[] ans = {1,2,3,4};
		
		reshuffle(ans);
		
		_AnswerContainerA.GetComponentInChildren<Text>().text = _quiz["Questions"][_questionIndex][ans[0]];
		_AnswerContainerB.GetComponentInChildren<Text>().text = _quiz["Questions"][_questionIndex][ans[1]];
		_AnswerContainerC.GetComponentInChildren<Text>().text = _quiz["Questions"][_questionIndex][ans[2]];
		_AnswerContainerD.GetComponentInChildren<Text>().text = _quiz["Questions"][_questionIndex][ans[3]];
		
		// Slot 1 of a question entry holds the right answer, so its shuffled position (0-3)
		// becomes the button index answerQuestion compares against. Example: ans {3,1,4,2} gives
		// 1.
		for(int i = 0 ; i < 4 ; i ++){
			if(ans[i] == 1){
				_correctAnswerID = i;
			}
		}
		
		_questionIndex++;
	}
	
	
	void reshuffle(int[] answers)
	{
		// Knuth shuffle algorithm
		for (int t = 0; t < answers.Length; t++ )
			{
			int tmp = answers[t];
			// Range with int bounds excludes the max, so r falls in t..Length-1; letting r equal t
			// keeps every ordering equally likely.
			int r = UnityEngine.Random.Range(t, answers.Length);
			answers[t] = answers[r];
			answers[r] = tmp;
			}
	}
	
	/// <summary>
	/// Called when any answer button is hit. If the correct answer was pressed, award a correct answer.
	/// </summary>
	public void answerQuestion(int answer){
		if(answer == _correctAnswerID){
			_correctAnswers++;	
		}
		advanceSequence();
	}
	
	public void stopQuiz () {
	
		_QuizPanel.SetActive(false);
		quizActive = false;
	
    	GC.setPaused(false);
	}	
	
}
