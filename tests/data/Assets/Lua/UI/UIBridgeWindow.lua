-- The tests' Lua-backed window: wires its button, timer and lists from Lua through the window.
UIBridgeWindow = { clicks = 0, timed = 0, hidden = 0, items = {} }

function UIBridgeWindow:OnLoad(window)
    local root = window.Window.transform
    local button = root:Find('Bridge_Button').gameObject
    luanet.import_type('UIEventListener').Get(button).onClick = window:CreateVoidDelegate(self.OnClick)
    local timer = root:Find('Bridge_Timer').gameObject:GetComponent('UITimer')
    timer:AddCallback(0, window:CreateVoidCallBackDelegate(self.OnTime))
    local grid = root:Find('Bridge_Grid').gameObject:GetComponent('UIGridLoop')
    grid:SetDelegate(nil, window:CreateVoidDelegate(self.OnItem))
    grid:Init({ 'Ash', 'Birch', 'Cedar' })
    local list = root:Find('Bridge_List').gameObject:GetComponent('LoopScrollView')
    list:SetDelegate(nil, window:CreateVoidDelegate(self.OnItem))
    list:Init(false, 3)
end

function UIBridgeWindow:OnClick(go) self.clicks = self.clicks + 1 end
function UIBridgeWindow:OnTime() self.timed = self.timed + 1 end
function UIBridgeWindow:OnItem(go) self.items[#self.items + 1] = go.name end
function UIBridgeWindow:OnHide(window) self.hidden = self.hidden + 1 end

return UIBridgeWindow
