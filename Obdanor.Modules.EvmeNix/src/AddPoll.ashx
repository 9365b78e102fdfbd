<%@ WebHandler Language="C#" Class="Obdanor.Modules.EvmeNix.AddPoll" %>
