<%@ Control Language="C#" AutoEventWireup="true" Inherits="Obdanor.Modules.EvmeNix.AddPoll" %>
<span class="Normal">Poll added.</span>
