/*
 * Checks Level1's dialog and quiz panels by clicking their buttons and reading their texts.
 * DialogTests covers a conversation that stops time, pages with NextButton and closes with
 * CustomOK or CloseButton, and a conversation whose question picks the next page by a right or
 * wrong answer and whose quiz pays gems by how many were right. QuizTests does the same for the
 * panel opened through QuizController. Both answer by looking up the right answer to the question
 * on screen and clicking a button chosen by AnswerWith or AnswerOtherThan.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DialogTests : GameTest
{
    [Fact]
    public void AConversationPausesTurnsPagesAndClosesWithItsButtons()
    {
        PlayerPrefs.SetInt("dialogShown24", 1);
        Start("scene Level1", "frames 1");
        // The dialog that opens with the level has set timeScale to 0 after one frame.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Drag anywhere on the screen to swim.", TextOf("DialogText"));
        Assert.True(Active("NextButton"));
        Assert.False(Active("CustomOK") || Active("CloseButton"));
        Play("click NextButton");
        Assert.Equal("Swim to the gems to collect them.", TextOf("DialogText"));
        Assert.False(Active("NextButton"));
        // CustomOK closes the panel, puts timeScale back to 1 and leaves FirstControl saved as 1.
        Play("click CustomOK");
        Assert.False(Active("DialogPanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstControl"));

        // Conversation 8 opened by a direct call closes the same way through CloseButton.
        Play("call DialogController beginConversation 8 GameController true", "click CloseButton");
        Assert.False(Active("DialogPanel"));
        Assert.Equal(1, Time.timeScale);
        // Reloading the level does not bring the first dialog back.
        Play("scene Level1", "frames 1");
        Assert.False(Active("DialogPanel"));
    }

    /// <summary>
    /// Maps each question the conversation can show to the text of its right answer; a question
    /// missing here makes Answer throw KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<string, string> right = new Dictionary<string, string> {
        ["Where do sea horses live?"] = "In the sea", ["What do fish breathe with?"] = "Gills",
        ["How many arms has a starfish?"] = "Five", ["What glows in the deep sea?"] = "Lantern fish",
    };

    /// <summary>
    /// Reads the question on screen and clicks either the Answer button with the right text or one
    /// with any other text.
    /// </summary>
    void Answer(bool isRight)
    {
        string correct = right[TextOf("QuestionText")];
        Play("click " + (isRight ? AnswerWith("Answer", correct) : AnswerOtherThan("Answer", correct)));
    }

    [Fact]
    public void ARightResponseSkipsTheWrongPageAndTheQuizRewardsTheShareRight()
    {
        PlayerPrefs.SetInt("FirstGemPickup", 1);
        Start("scene Level1", "frames 1", "call DialogController beginConversation 20 Dragon true", "click NextButton");
        Answer(true);
        Assert.Equal("Right!", TextOf("DialogText"));
        Play("click NextButton");
        Assert.Equal("Now a little quiz for gems.", TextOf("DialogText"));
        Play("click NextButton");
        Answer(true);
        Answer(false);
        Answer(false);
        // One of three right pays 3 gems, where all three right pay 10 in the next test.
        Assert.Equal("1 question right! You earn 3 Gems!", TextOf("DialogText"));
        Assert.Equal(3, Dragon._gems);
        Play("click CustomOK");
        Assert.False(Active("DialogPanel"));
        // Once finished, conversation 20 does not open again and leaves time running.
        Play("call DialogController beginConversation 20 Dragon true");
        Assert.False(Active("DialogPanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AWrongResponseShowsItsOwnPageAndAllRightGivesTheWholeReward()
    {
        Start("scene Level1", "frames 1", "call DialogController beginConversation 20 Dragon true", "click NextButton");
        Answer(false);
        // A wrong answer shows its own page, which still leads on to the same quiz page.
        Assert.Equal("Not quite: they live in the sea.", TextOf("DialogText"));
        Play("click NextButton");
        Assert.Equal("Now a little quiz for gems.", TextOf("DialogText"));
        Play("click NextButton");
        Answer(true);
        Answer(true);
        Answer(true);
        Assert.Equal("3 questions right! You earn 10 Gems!", TextOf("DialogText"));
        // Here the reward is checked in the saved player data.
        Assert.Equal(10, Saved.playerData.gems);
    }

    [Fact]
    public void AQuizClosedPartWayCarriesNothingIntoTheNextOpening()
    {
        Start("scene Level1", "frames 1", "call DialogController beginConversation 20 Dragon true", "click NextButton");
        Answer(true);
        Play("click NextButton", "click NextButton");
        Answer(true);
        Answer(true);
        // Closing after two of three quiz answers and reopening starts again from the first
        // question.
        Play("click CloseButton", "call DialogController beginConversation 20 Dragon true", "click NextButton");
        Answer(true);
        Assert.Equal("Right!", TextOf("DialogText"));
        // The two right quiz answers before closing paid no gems.
        Assert.Equal(0, Dragon._gems);
        // A conversation closed before its end opens again when called.
        Play("click CloseButton", "call DialogController beginConversation 20 Dragon true");
        Assert.True(Active("DialogPanel"));
    }
}

public class QuizTests : GameTest
{
    /// <summary>
    /// Pairs each quiz question with its right answer; Array.Find returns null for a question
    /// missing here, so Answer then throws NullReferenceException.
    /// </summary>
    static readonly string[][] right = { new[] { "How many arms has an octopus?", "Eight" }, new[] { "Which fish puffs up?", "The puffer" } };

    void Answer(bool isRight)
    {
        string correct = System.Array.Find(right, q => q[0] == TextOf("QuizQuestion"))[1];
        Play("click " + (isRight ? AnswerWith("QuizAnswer", correct) : AnswerOtherThan("QuizAnswer", correct)));
    }

    [Fact]
    public void AQuizGreetsAsksJudgesSaysByeAndResumes()
    {
        // Starting the quiz stops time and shows the first greeting.
        Start("scene Level1", "frames 1", "call QuizController startQuiz 1");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Hi, I am Shelly! Shall we play a quiz?", TextOf("QuizText"));
        Play("click QuizNext");
        Assert.Equal("Answer my two questions.", TextOf("QuizText"));
        // A second start while the quiz is open does not restart it: the page stays where it was.
        Play("call QuizController startQuiz 1");
        Assert.Equal("Answer my two questions.", TextOf("QuizText"));
        Play("click QuizNext");
        Assert.Equal("How many arms has an octopus?", TextOf("QuizQuestion"));
        Answer(true);
        Answer(true);
        // Both right gives the success line with the count 2.
        Assert.Equal("You got 2 right. Well done!", TextOf("QuizText"));
        Play("click QuizNext");
        Assert.Equal("Bye, little dragon!", TextOf("QuizText"));
        Play("click QuizNext");
        Assert.False(Active("QuizPanel"));
        Assert.Equal(1, Time.timeScale);

        // A quiz started again after finishing greets with a different line.
        Play("call QuizController startQuiz 1");
        Assert.Equal("Shelly again! One more round?", TextOf("QuizText"));
    }

    [Fact]
    public void OneWrongAnswerFailsTheQuiz()
    {
        Start("scene Level1", "frames 1", "call QuizController startQuiz 1", "click QuizNext", "click QuizNext");
        Answer(true);
        Answer(false);
        // One wrong answer out of two gives the failure line, with the count of right ones.
        Assert.Equal("You got 1 right. Better luck next time.", TextOf("QuizText"));
    }
}
