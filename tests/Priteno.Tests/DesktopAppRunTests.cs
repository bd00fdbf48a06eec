using System.Reflection;
using AutomationCommon;
using IA2Text;
using Xunit;
using ZallaFen;

namespace Priteno.Tests
{
    /// <summary>The desktop app's start-up, telemetry and realtime checking (issue 18), beneath its screens.</summary>
    public class DesktopAppRunTests
    {
        [Fact]
        public void AnIA2EditorsApplicationIsMadeForItsFramework()
        {
            var element = new Accessible2Info(new FakeAccessibleText("", 0x0F) { Attributes = "tag:body;" }.Accessible);
            typeof(Accessible2Info).GetField("_framework", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(element, IA2Framework.Gecko);
            var editorInfo = EditorInfoHelper.GetEditorInfo(element, null, new ProcessInfo(1, "thunderbird", "", null));

            var info = EditorInfoHelper.GetIA2ApplicationEditorInfo(element, editorInfo);

            Assert.Equal((EditorType.Gecko, EditorApp.Thunderbird, HtmlEditorType.Default), (info.Type, info.App, info.HtmlEditorType.Value));
            Assert.True(info.IsEmail());
        }
    }
}
