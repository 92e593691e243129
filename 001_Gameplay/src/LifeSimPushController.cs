/*
 * Schedules the game's local notifications: a retention series on days 1, 3, 7, 14 and 21, plus
 * one more for the moment energy refills when it is not full. The test variant sends the same
 * series compressed into seconds, after a plain test push. Each body comes from GetPushBody, given
 * the localization keys for that step, and every title is the localized app name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using PushNotifications;
using UserData;

public class LifeSimPushController : PushController
{
    [Inject]
    private readonly UserWalletService _userWalletService;

    protected override void CreateTestPushes()
    {
        Debug.Log("test push created");

        string appTitle = _localizationController.GetText("Common.AppName");
        string body = "test";
        // The plain body goes out at 10 s, and the series then follows in 30 s steps from 30 to
        // 150 s.
        CreateLocalPush(appTitle, body, DateTime.Now.AddSeconds(10));
        body = GetPushBody(new List<string>
        {
            "Service.Push.Day01_var1",
            "Service.Push.Day01_var2"
        });
        CreateLocalPush(appTitle, body, DateTime.Now.AddSeconds(30));
        body = GetPushBody(new List<string>
        {
            "Service.Push.Day03_var1",
            "Service.Push.Day03_var2"
        });
        CreateLocalPush(appTitle, body, DateTime.Now.AddSeconds(60));
        body = GetPushBody(new List<string>
        {
            "Service.Push.Day07_var1",
            "Service.Push.Day07_var2"
        });
        CreateLocalPush(appTitle, body, DateTime.Now.AddSeconds(90));
        body = GetPushBody(new List<string>
        {
            "Service.Push.Day14_var1",
            "Service.Push.Day14_var2"
        });
        CreateLocalPush(appTitle, body, DateTime.Now.AddSeconds(120));
        body = GetPushBody(new List<string>
        {
            "Service.Push.Day21_var1",
            "Service.Push.Day21_var2"
        });
        CreateLocalPush(appTitle, body, DateTime.Now.AddSeconds(150));

    }

    protected override void CreateWorkPushes()
    {
        string appTitle = _localizationController.GetText("Common.AppName");
        string body = string.Empty;

        body = GetPushBody(new List<string>
        {
            "Service.Push.Day01_var1",
            "Service.Push.Day01_var2"
        });
        // Delays are counted from the local clock at the moment of scheduling.
        CreateLocalPush(appTitle, body, DateTime.Now.AddDays(1));
        body = GetPushBody(new List<string>
        {
            "Service.Push.Day03_var1",
            "Service.Push.Day03_var2"
        });
        CreateLocalPush(appTitle, body, DateTime.Now.AddDays(3));
        body = GetPushBody(new List<string>
        {
            "Service.Push.Day07_var1",
            "Service.Push.Day07_var2"
        });
        CreateLocalPush(appTitle, body, DateTime.Now.AddDays(7));
        body = GetPushBody(new List<string>
        {
            "Service.Push.Day14_var1",
            "Service.Push.Day14_var2"
        });
        CreateLocalPush(appTitle, body, DateTime.Now.AddDays(14));
        body = GetPushBody(new List<string>
        {
            "Service.Push.Day21_var1",
            "Service.Push.Day21_var2"
        });
        CreateLocalPush(appTitle, body, DateTime.Now.AddDays(21));

        // A full or overfull energy value gets no energy push.
        if (_userWalletService.Energy >= _userWalletService.EnergyMaxValue)
            return;

        // Seconds until energy is full are the missing units times seconds per unit times the
        // restoring coefficient; for example, 3 missing units at 300 s each with coefficient 1
        // give 900 s.
        double timeBeforeRestoreEnergy = Mathf.Abs(_userWalletService.EnergyMaxValue - _userWalletService.Energy) *
                                         UserCorrectorsAndTimers.EnergyRestoreTime.TotalSeconds *
                                         _userWalletService.EnergyResrotingCoef;

        body = GetPushBody(new List<string>
        {
            "Service.Push.EnergyRestored"
        });
        CreateLocalPush(appTitle, body, DateTime.Now.AddSeconds(timeBeforeRestoreEnergy));
    }
}
