<%@ Page language="c#" Codebehind="CallCenter.aspx.cs" Inherits="CarCare.MobileWebForm1" AutoEventWireup="false" %>
<%@ Register TagPrefix="mobile" Namespace="System.Web.UI.MobileControls" Assembly="MobileControls" %>
<html>
<body>
	<mobile:Form id="frmLogon" runat="server">
		<mobile:Label id="Label1" runat="server">User name</mobile:Label>
		<mobile:TextBox id="TextBox1" runat="server" />
		<mobile:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="Enter your user name" />
		<mobile:Label id="Label2" runat="server">Password</mobile:Label>
		<mobile:TextBox id="TextBox2" runat="server" Password="True" />
		<mobile:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="TextBox2" ErrorMessage="Enter your password" />
		<mobile:Label id="lblMessage" runat="server" Visible="False" />
		<mobile:Command id="cmdSubmit" runat="server" Text="Log on" />
	</mobile:Form>
	<mobile:Form id="frmSelectOption" runat="server">
		<mobile:Label id="Label3" runat="server">Choose the calls to view</mobile:Label>
		<mobile:SelectionList id="lstOptions" runat="server">
			<asp:ListItem Value="viewPending" Selected="True">Pending calls</asp:ListItem>
			<asp:ListItem Value="viewUnattended">Unattended calls</asp:ListItem>
		</mobile:SelectionList>
		<mobile:Command id="cmdLoad" runat="server" Text="View" />
	</mobile:Form>
	<mobile:Form id="frmPending" runat="server">
		<mobile:Label id="Label4" runat="server">Pending calls</mobile:Label>
		<mobile:SelectionList id="lstPending" runat="server" SelectionMode="Multiple" />
		<mobile:Command id="cmdUpdate" runat="server" Text="Complete" />
		<mobile:Command id="cmdBack1" runat="server" Text="Back" />
	</mobile:Form>
	<mobile:Form id="frmUnattended" runat="server">
		<mobile:SelectionList id="lstUnattended" runat="server" SelectionMode="Multiple" />
		<mobile:Command id="cmdAcceptCall" runat="server" Text="Accept" />
		<mobile:Command id="cmdBack2" runat="server" Text="Back" />
	</mobile:Form>
</body>
</html>
